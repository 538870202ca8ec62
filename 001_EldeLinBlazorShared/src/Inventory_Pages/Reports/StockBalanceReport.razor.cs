/*
 * Routes /StockBalanceReport to a page that shows StockBalanceReportComponent, with no parameters,
 * inside InventoryLayout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports;

[Route("/StockBalanceReport")]
[Layout(typeof(InventoryLayout))]
public class StockBalanceReport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence number 0 is enough because this is the only frame emitted, and CloseComponent
        // must pair with it.
        builder.OpenComponent<StockBalanceReportComponent>(0);
        builder.CloseComponent();
    }
}
