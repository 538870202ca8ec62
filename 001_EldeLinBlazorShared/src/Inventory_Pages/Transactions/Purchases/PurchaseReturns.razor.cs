/*
 * Serves the /PurchaseReturn list to authorized users inside the inventory layout. It renders a
 * StockHeadersComponent with document type 19, screen code PPR and base route PurchaseReturn, the
 * same values the detail page uses.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/PurchaseReturn")]
    public class PurchaseReturns : ComponentBase
    {
        [Inject] NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)19);
            builder.AddAttribute(2, "ScreenCode", "PPR");
            builder.AddAttribute(3, "BaseRoute", "PurchaseReturn");
            builder.CloseComponent();
        }
    }
}
