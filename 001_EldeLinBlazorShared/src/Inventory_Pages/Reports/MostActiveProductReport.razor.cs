/*
 * Page at /MostActiveProductReport built in code. HasScreen receives the screen code, the report
 * component from ReportComponets follows with no parameters, and ScreenExplantionComp closes the
 * page with fixed screen and custom ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/MostActiveProductReport")]
    [Layout(typeof(InventoryLayout))]
    public class MostActiveProductReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "KGTMM");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ReportComponets.MostActiveProductReport>(3);
            builder.CloseComponent();
            // The newline frames only add whitespace between sibling components, but each one
            // still takes its own sequence number.
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 218);
            builder.AddAttribute(7, "Customid", (int?)246);
            builder.CloseComponent();
        }
    }
}
