/*
 * Serves /PUR/MovementOfProductsAccordingToInvoices to authorized users in PurchaseLayout,
 * rendering the shared invoice movement report under screen code MOPATI, followed by
 * ScreenExplantionComp with this page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]

[Route("/PUR/MovementOfProductsAccordingToInvoices")]
[Layout(typeof(PurchaseLayout))]
public class MovementOfProductsAccordingToInvoices : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The qualified name avoids resolving to this page class, which shares the component's
        // name; only ScreenCode is supplied.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MovementOfProductsAccordingToInvoices>(0);
        __builder.AddAttribute(1, "ScreenCode", "MOPATI");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 226);
        __builder.AddAttribute(5, "Customid", (int?)250);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
