/*
 * Blazor code-behind base for a price-movement report component, deriving from a generic base
 * closed over a view type and a search type; it adds only an injected NavigationManager.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class
        MovementOfProductAccordingToPricesBase : SearchComponentBaseGeneric<
            MovementOfProductAccordingToPricesView,
            MovementOfProductAccordingToPricesSearch>
    {
        /// <summary>
        /// Blazor injects this after construction, so it is still null in the constructor and must
        /// be null-checked before use.
        /// </summary>
        [Inject]
        protected NavigationManager? NavigationManager { get; set; }
        
      
    }
}
