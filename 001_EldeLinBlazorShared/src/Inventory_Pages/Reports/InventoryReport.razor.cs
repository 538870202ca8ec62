/*
 * Inventory page at /InventoryReport, declared in code, that stacks three components in order:
 * HasScreen with a screen code, the InventoryReport component from ReportComponets, and
 * ScreenExplantionComp with fixed screen and custom ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/InventoryReport")]
    [Layout(typeof(InventoryLayout))]
    public class InventoryReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "PCBIS");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            // The namespace prefix stops the name from resolving to this page class.
            builder.OpenComponent<ReportComponets.InventoryReport>(3);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 207);
            builder.AddAttribute(7, "Customid", (int?)242);
            builder.CloseComponent();
        }
    }
}
