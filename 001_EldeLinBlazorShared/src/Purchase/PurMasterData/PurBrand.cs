/*
 * Serves the authorized /PUR/Brands page inside PurchaseLayout by rendering the shared Brands
 * master screen with module code PUR, followed by a ScreenExplantionComp fixed to this screen's
 * ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.PurMasterData;

[Authorize]
[Route("/PUR/Brands")]
[Layout(typeof(PurchaseLayout))]
public class PurBrand : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Sequence numbers 0 to 6 must stay constant and increasing so the renderer can diff this
        // tree between renders.
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Masters.Brands>(0);
        __builder.AddAttribute(1, "ModuleCode", "PUR");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n     ");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 39);
        __builder.AddAttribute(5, "Customid", (int?)224);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
