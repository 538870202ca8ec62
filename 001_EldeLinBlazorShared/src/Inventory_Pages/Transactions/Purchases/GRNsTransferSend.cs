/*
 * Serves the /TransfersSend page to signed-in users inside InventoryLayout. It shows a
 * ScreenExplantionComp for screen 35, entry 234, followed by the InvStockHeaders list for document
 * type 11 under screen code IIT with ShowSupplier off.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/TransfersSend")]
public class GrnsTransferSend : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 35);
        builder.AddAttribute(2, "Customid", (int?)234);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n");
        builder.OpenComponent<InvStockHeaders>(4);
        builder.AddAttribute(5, "DocumentTypeId", (byte)11);
        builder.AddAttribute(6, "ShowSupplier", false);
        builder.AddAttribute(7, "ScreenCode", "IIT");
        // TransfersSend is the route prefix without its slash; GrnDetailsTransferSend serves
        // /TransfersSend/{POId} and /TransfersSend/New for the same document type 11.
        builder.AddAttribute(8, "BaseRoute", "TransfersSend");
        builder.CloseComponent();
    }
}
