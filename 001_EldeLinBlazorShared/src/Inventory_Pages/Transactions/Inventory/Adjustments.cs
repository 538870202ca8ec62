/*
 * Lists inventory adjustment headers at /Adjustments by rendering InvStockHeaders with
 * ShowSupplier off and a fixed document type, followed by a screen explanation panel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/Adjustments")]
    public class Adjustments : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InvStockHeaders>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)14);
            builder.AddAttribute(2, "ShowSupplier", false);
            // Same prefix that AdjustmentDetailsNew is routed under, so links built from it land
            // on that detail page.
            builder.AddAttribute(3, "BaseRoute", "Adjustments");
            builder.AddAttribute(4, "ScreenCode", "IIA");
            builder.AddAttribute(5, "CallerId", 1);
            builder.CloseComponent();

            // No CallerId is passed here, unlike on the detail page, so that value is left to
            // ScreenExplantionComp.
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 36);
            builder.AddAttribute(8, "Customid", (int?)232);
            builder.CloseComponent();
        }
    }
}
