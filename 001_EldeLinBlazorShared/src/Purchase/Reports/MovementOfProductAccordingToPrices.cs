/*
 * Serves /PUR/MovementOfProductAccordingToPrices to authorized users in PurchaseLayout, rendering
 * the shared price movement report with Module set to PUR/ and then ScreenExplantionComp with this
 * page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]

[Route("/PUR/MovementOfProductAccordingToPrices")]
[Layout(typeof(PurchaseLayout))]
public class MovementOfProductAccordingToPrices : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MovementOfProductAccordingToPrices>(0);
        // This report takes the value under the name Module rather than the Path used by the aging
        // and inventory pages; the name must match the child's parameter.
        __builder.AddAttribute(1, "Module", "PUR/");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 220);
        __builder.AddAttribute(5, "Customid", (int?)264);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
