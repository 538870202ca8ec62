/*
 * Serves the /SupplyOrder list to signed-in users inside InventoryLayout. It renders
 * InvStockHeaders for document type 53, screen code SPO, base route SupplyOrder and CallerId 1,
 * then a ScreenExplantionComp for screen 17, entry 142.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/SupplyOrder")]
public class GrnsSPO : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvStockHeaders>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)53);
        builder.AddAttribute(2, "ScreenCode", "SPO");
        // SupplyOrder matches the prefix of GrnDetailsSPOPage, which serves /SupplyOrder/{POId}
        // and /SupplyOrder/New for the same document type 53.
        builder.AddAttribute(3, "BaseRoute", "SupplyOrder");
        builder.AddAttribute(4, "CallerId", 1);
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n");
        builder.OpenComponent<ScreenExplantionComp>(6);
        builder.AddAttribute(7, "Screenid", 17);
        builder.AddAttribute(8, "Customid", (int?)142);
        builder.AddAttribute(9, "CallerId", 2);
        builder.CloseComponent();
    }
}
