/*
 * Page at /ReportOfStagnantProducts that gives the stagnant products report its screen code
 * through ScreenCode rather than through a separate HasScreen, then appends ScreenExplantionComp
 * with fixed screen and custom ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/ReportOfStagnantProducts")]
    [Layout(typeof(InventoryLayout))]
    public class ReportOfStagnantProducts : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ReportComponets.ReportOfStagnantProducts>(0);
            builder.AddAttribute(1, "ScreenCode", "AAZIF");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 217);
            builder.AddAttribute(5, "Customid", (int?)245);
            builder.CloseComponent();
        }
    }
}
