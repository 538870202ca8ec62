/*
 * Page at "/Transfers" that renders StockHeadersComponent directly for document type 11, with the
 * supplier column off, base route "Transfers" and screen code "IIT".
 */
using EldeLin.Blazor.Shared.Components;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Route("/Transfers")]
    [Layout(typeof(InventoryLayout))]
    public class Transfers : ComponentBase
    {
        [Inject] NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Skipping InvStockHeaders means no data address, caller id or services flag is
            // supplied from here.
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)11);
            builder.AddAttribute(2, "ShowSupplier", false);
            builder.AddAttribute(3, "BaseRoute", "Transfers");
            builder.AddAttribute(4, "ScreenCode", "IIT");
            builder.CloseComponent();
        }
    }
}
