/*
 * Routes /TurnnoverReport to a page that shows TurnnoverReportComponent, with no parameters,
 * inside InventoryLayout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports;

[Route("/TurnnoverReport")]
[Layout(typeof(InventoryLayout))]
public class TurnnoverReport : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The frame is closed right after opening, so the child gets no attributes or child
        // content.
        builder.OpenComponent<TurnnoverReportComponent>(0);
        builder.CloseComponent();
    }
}
