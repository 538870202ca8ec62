/*
 * Serves the /Grns list page to signed-in users inside InventoryLayout. It renders the
 * InvStockHeaders list for document type 3 under screen code PGRN and base route Grns, then a
 * ScreenExplantionComp for screen 17, entry 85, with CallerId 2.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/Grns")]
public class Grns : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // No ShowSupplier attribute is passed here, unlike on the transfer lists, so that
        // parameter keeps whatever default InvStockHeaders declares.
        builder.OpenComponent<InvStockHeaders>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)3);
        builder.AddAttribute(2, "ScreenCode", "PGRN");
        builder.AddAttribute(3, "BaseRoute", "Grns");
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n ");
        builder.OpenComponent<ScreenExplantionComp>(5);
        builder.AddAttribute(6, "Screenid", 17);
        builder.AddAttribute(7, "Customid", (int?)85);
        builder.AddAttribute(8, "CallerId", 2);
        builder.CloseComponent();
    }
}
