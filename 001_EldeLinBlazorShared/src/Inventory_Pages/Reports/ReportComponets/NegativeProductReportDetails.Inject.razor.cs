/*
 * Supplies the partial NegativeProductReportDetails component with Blazor's navigation service
 * through property injection.
 */
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Authorization;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class NegativeProductReportDetails
    {
        /// <summary>
        /// Blazor sets this injected property before the component's initialization methods run, so
        /// it can be used there.
        /// </summary>
        [Inject] private NavigationManager NavigationManager { get; set; }
    }
}
