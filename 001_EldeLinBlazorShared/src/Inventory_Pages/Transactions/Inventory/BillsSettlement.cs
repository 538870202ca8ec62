/*
 * Bill settlement list page at /BillSettlement. It renders StockHeadersComponent directly, with
 * document type 38 and the base route that BillsSettlementDetails also answers under.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/BillSettlement")]
    public class BillsSettlement : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // No CallerId, DataUrl or IsAssets is passed, so those are left to
            // StockHeadersComponent itself.
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)38);
            builder.AddAttribute(2, "ScreenCode", "YVFPL");
            builder.AddAttribute(3, "BaseRoute", "BillSettlement");
            builder.CloseComponent();
        }
    }
}
