/*
 * Page at /StockMovementReport that renders StockMovementReportComponent with no parameters and
 * then ScreenExplantionComp. ScreenExplantionComp gets a screen id, a custom id and a CallerId of
 * 2. No screen code is passed anywhere on this page.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/StockMovementReport")]
    [Layout(typeof(InventoryLayout))]
    public class StockMovementReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StockMovementReportComponent>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\n");
            builder.OpenComponent<ScreenExplantionComp>(2);
            builder.AddAttribute(3, "Screenid", 2374);
            builder.AddAttribute(4, "Customid", (int?)361);
            builder.AddAttribute(5, "CallerId", 2);
            builder.CloseComponent();
        }
    }
}
