/*
 * Lists request-for-quotation documents, of type 1, with an explanation panel below. Its base
 * route and screen code match the details page, which handles the "/New" and numeric-id routes
 * under the same path.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize()]
    [Route("/PUR/RequestForQoutation")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class RequestForQoutation : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.DocumentsList>(0);
            __builder.AddAttribute(1, "DocumentTypeId", (byte)1);
            __builder.AddAttribute(2, "CallerId", 2);
            // The base route is given without a leading slash, the same form the details page
            // passes for its own component.
            __builder.AddAttribute(3, "BaseRoute", "PUR/RequestForQoutation");
            __builder.AddAttribute(4, "ScreenCode", "PQR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(5, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(6);
            __builder.AddAttribute(7, "Screenid", 15);
            __builder.AddAttribute(8, "Customid", 257);
            __builder.AddAttribute(9, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
