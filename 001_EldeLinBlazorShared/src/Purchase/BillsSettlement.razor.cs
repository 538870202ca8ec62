/*
 * Renders the purchase bill settlement list. It reuses the shared stock header component,
 * configured for document type 38, and adds a screen explanation component after it. The base
 * route and screen code match those given by BillsSettlementDetails, so the list and detail pages
 * share one route prefix and screen code.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Route("/PUR/BillSettlement")]
    [Layout(typeof(PurchaseLayout))]
    [Authorize]
	public class BillsSettlement : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }        

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InvStockHeaders>(0);
            // The cast makes the value boxed as a byte, the same type the details page passes for
            // this document type.
            builder.AddAttribute(1, "DocumentTypeId", (byte)38);
            builder.AddAttribute(2, "CallerId", 2);
            builder.AddAttribute(3, "BaseRoute", "PUR/BillSettlement");
            builder.AddAttribute(4, "ScreenCode", "YVFPL");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 221);
            builder.AddAttribute(7, "Customid", (int?)262);
            builder.AddAttribute(8, "CallerId", 3);
            builder.CloseComponent();
        }
    }
}
