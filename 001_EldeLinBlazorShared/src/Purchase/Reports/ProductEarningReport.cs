/*
 * Serves /PUR/ProductEarningReport to authorized users in PurchaseLayout, rendering the shared
 * product earning report without parameters and then ScreenExplantionComp with this page's ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Reports;

[Authorize]
[Route("/PUR/ProductEarningReport")]
[Layout(typeof(PurchaseLayout))]
public class ProductEarningReport : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ProductEarningReport>(0);
        __builder.CloseComponent();
        __builder.AddMarkupContent(1, "\n");
        // Sequence numbers here start lower than on pages that pass a report parameter; they only
        // need to be fixed and increasing within this method.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(2);
        __builder.AddAttribute(3, "Screenid", 215);
        __builder.AddAttribute(4, "Customid", (int?)263);
        __builder.AddAttribute(5, "CallerId", 3);
        __builder.CloseComponent();
    }
}
