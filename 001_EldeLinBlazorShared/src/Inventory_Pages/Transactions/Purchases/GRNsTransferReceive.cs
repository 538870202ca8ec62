/*
 * Serves the /TransfersReceive page to signed-in users inside InventoryLayout. It renders two
 * shared components with fixed settings: the InvStockHeaders list for document type 15 under
 * screen code IIT with ShowSupplier off, and then a ScreenExplantionComp for screen 35, entry 236.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/TransfersReceive")]
public class GrnsTransferReceive : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InvStockHeaders>(0);
        // Attribute values are passed boxed as object, so the byte cast keeps 15 a byte rather
        // than an int for the receiving parameter.
        builder.AddAttribute(1, "DocumentTypeId", (byte)15);
        builder.AddAttribute(2, "ShowSupplier", false);
        builder.AddAttribute(3, "ScreenCode", "IIT");
        builder.AddAttribute(4, "BaseRoute", "TransfersReceive");
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n");
        builder.OpenComponent<ScreenExplantionComp>(6);
        builder.AddAttribute(7, "Screenid", 35);
        builder.AddAttribute(8, "Customid", (int?)236);
        builder.CloseComponent();
    }
}
