/*
 * Extends the shared invoicing profit report base class and adds an injected navigation service to
 * this component.
 */
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class InvoicingProfitReport : InvoicingProfitReportBase
    {
        /// <summary>
        /// Blazor's dependency injection sets this after construction, so it is still null inside a
        /// constructor.
        /// </summary>
        [Inject] private NavigationManager NavigationManager { get; set; }
    }
}
