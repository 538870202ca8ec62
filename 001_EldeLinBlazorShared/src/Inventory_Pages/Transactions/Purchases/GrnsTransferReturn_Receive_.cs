/*
 * Serves the /TransfersReturnRecieve list to signed-in users inside InventoryLayout. It renders a
 * ScreenExplantionComp for screen 35, entry 240, above the InvStockHeaders list for document type
 * 16, screen code IIT, ShowSupplier off.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/TransfersReturnRecieve")]
public class GrnsTransferReturn_Receive_ : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 35);
        builder.AddAttribute(2, "Customid", (int?)240);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n");
        builder.OpenComponent<InvStockHeaders>(4);
        builder.AddAttribute(5, "DocumentTypeId", (byte)16);
        builder.AddAttribute(6, "ShowSupplier", false);
        builder.AddAttribute(7, "ScreenCode", "IIT");
        // BaseRoute keeps the spelling Recieve used by this page's route and by the routes of
        // GrnDetailsTransferReturn_Recieve_, while this class name spells it Receive.
        builder.AddAttribute(8, "BaseRoute", "TransfersReturnRecieve");
        builder.CloseComponent();
    }
}
