/*
 * Code-behind for a Razor component that extends DeterminationOfProductAgingBase and adds an
 * injected NavigationManager.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class DeterminationOfProductAging:DeterminationOfProductAgingBase
    {

        /// <summary>
        /// Blazor sets this after construction, so it is null in the constructor and usable only
        /// from lifecycle methods onward.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

 

    }
}
