/*
 * Renders the /PriceChangeRequests page for signed-in users inside the sales layout. It shows a
 * pricing-entry document list fixed to document type 57 and screen code FVSNR, followed by a
 * screen explanation component.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Sales;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/PriceChangeRequests")]
    public class PriceChangeRequests : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DocumentsListPricingEntry>(0);
            // The cast passes a byte, because a bare literal would be an int.
            builder.AddAttribute(1, "DocumentTypeId", (byte)57);
            builder.AddAttribute(2, "ScreenCode", "FVSNR");
            // This is the page's own route without the leading slash.
            builder.AddAttribute(3, "BaseRoute", "PriceChangeRequests");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n ");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 205);
            builder.AddAttribute(7, "Customid", (int?)223);
            builder.CloseComponent();
        }
    }
}
