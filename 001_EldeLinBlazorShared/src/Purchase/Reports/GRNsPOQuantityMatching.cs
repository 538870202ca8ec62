/*
 * Exposes /PUR/GRNsPOQuantityMatching to authorized users in PurchaseLayout, rendering the shared
 * GRN and PO quantity matching report under screen code GPOQM and then ScreenExplantionComp with
 * this page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]

[Route("/PUR/GRNsPOQuantityMatching")]
[Layout(typeof(PurchaseLayout))]
public class GRNsPOQuantityMatching : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.GRNsPOQuantityMatchingReport>(0);
        // GPOQM is the only parameter set on the report, and it differs from the codes the other
        // purchase report pages pass.
        __builder.AddAttribute(1, "ScreenCode", "GPOQM");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 290);
        __builder.AddAttribute(5, "Customid", (int?)249);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
