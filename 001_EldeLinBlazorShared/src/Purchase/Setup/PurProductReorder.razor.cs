/*
 * Shows the shared product reorder component for the purchase module, with an explanation panel
 * below. Only fixed values are passed, and the page has no state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/ProductReorder")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurProductReorder : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.ProductReorder>(0);
            // The module code is the only input the reorder component receives from this page.
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 324);
            __builder.AddAttribute(5, "Customid", 215);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
