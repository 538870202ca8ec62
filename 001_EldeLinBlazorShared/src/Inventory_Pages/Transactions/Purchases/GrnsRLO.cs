/*
 * Serves /ReleaseOrder to signed-in users inside InventoryLayout. It renders the InvStockHeaders
 * list for document type 54, screen code RLO and base route ReleaseOrder, followed by a
 * ScreenExplantionComp for screen 17, entry 145.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/ReleaseOrder")]
public class GrnsRLO : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvStockHeaders>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)54);
        builder.AddAttribute(2, "ScreenCode", "RLO");
        builder.AddAttribute(3, "BaseRoute", "ReleaseOrder");
        // This list passes CallerId 1 to InvStockHeaders, while the explanation block below gets
        // 2; both values are forwarded unchanged.
        builder.AddAttribute(4, "CallerId", 1);
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n");
        builder.OpenComponent<ScreenExplantionComp>(6);
        builder.AddAttribute(7, "Screenid", 17);
        builder.AddAttribute(8, "Customid", (int?)145);
        builder.AddAttribute(9, "CallerId", 2);
        builder.CloseComponent();
    }
}
