/*
 * Authorized inventory page at /GRNsPOQuantityMatching that renders the quantity-matching report
 * component, passing its screen code as ScreenCode, and then ScreenExplantionComp with fixed ids.
 * Unlike most sibling pages it puts no HasScreen ahead of the report, so the code goes to the
 * report itself.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Authorize]
    [Route("/GRNsPOQuantityMatching")]
    [Layout(typeof(InventoryLayout))]
    public class GRNsPOQuantityMatchingReport : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ReportComponets.GRNsPOQuantityMatchingReport>(0);
            builder.AddAttribute(1, "ScreenCode", "RGPO");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 290);
            builder.AddAttribute(5, "Customid", (int?)249);
            builder.CloseComponent();
        }
    }
}
