/*
 * Renders the /PricingEntries page for signed-in users inside the inventory layout. It shows the
 * pricing-entry document list used by PriceChangeRequests, but for document type 20 and nested in
 * ProductPagesLayout. A screen explanation component follows the list.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/PricingEntries")]
    public class PricingEntries : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ProductPagesLayout>(0);
            // The list is passed as a RenderFragment, so ProductPagesLayout decides where inside
            // itself the list is rendered.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DocumentsListPricingEntry>(2);
                content.AddAttribute(3, "DocumentTypeId", (byte)20);
                content.AddAttribute(4, "ScreenCode", "FVSNR");
                content.AddAttribute(5, "BaseRoute", "PricingEntries");
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n ");
            builder.OpenComponent<ScreenExplantionComp>(7);
            // Screenid and Customid match PriceChangeRequests, so both pages show the same
            // explanation.
            builder.AddAttribute(8, "Screenid", 205);
            builder.AddAttribute(9, "Customid", (int?)223);
            builder.CloseComponent();
        }
    }
}
