/*
 * Page at /NegativeProductReport made of HasScreen with a screen code, the negative product report
 * from ReportComponets, and ScreenExplantionComp with fixed screen and custom ids, in that order.
 * Nothing is read from the URL.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Route("/NegativeProductReport")]
    [Layout(typeof(InventoryLayout))]
    public class NegativeProductReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "ReqScreenCode", "ANPVM");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            // The namespace prefix is needed because the simple name would refer to this page.
            builder.OpenComponent<ReportComponets.NegativeProductReport>(3);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 219);
            builder.AddAttribute(7, "Customid", (int?)247);
            builder.CloseComponent();
        }
    }
}
