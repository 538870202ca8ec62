/*
 * Lists documents of type 31 at one route, hiding the supplier column, with an explanation panel
 * below. The page passes fixed values and holds no state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize()]
    [Route("/PurchasesPORequest")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurchasesPORequest : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.DocumentsList>(0);
            __builder.AddAttribute(1, "DocumentTypeId", (byte)31);
            __builder.AddAttribute(2, "CallerId", 2);
            __builder.AddAttribute(3, "ScreenCode", "PRR");
            __builder.AddAttribute(4, "BaseRoute", "PurchasesPORequest");
            // This is the only page here that sets ShowSupplier. The other document lists leave it
            // at the list component's default.
            __builder.AddAttribute(5, "ShowSupplier", false);
            __builder.CloseComponent();
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(7);
            __builder.AddAttribute(8, "Screenid", 129);
            __builder.AddAttribute(9, "Customid", 256);
            __builder.AddAttribute(10, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
