/*
 * Serves /PlannedPurchaseOrders to authorized users inside the inventory layout. It renders a
 * DocumentsList with document type 28, screen code PPPO and base route PlannedPurchaseOrders. It
 * holds no state of its own.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/PlannedPurchaseOrders")]
    public class PurchaseOrdersPlanned : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DocumentsList>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)28);
            builder.AddAttribute(2, "ScreenCode", "PPPO");
            builder.AddAttribute(3, "BaseRoute", "PlannedPurchaseOrders");
            builder.CloseComponent();
        }
    }
}
