/*
 * Shows the shared product attributes component for the purchase module, with an explanation panel
 * below. The page passes constants only and keeps no state of its own.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/ProductAttributes")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurProductAttribute : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Masters.ProductAttributesV2>(0);
            // This page renders the V2 attributes component, not another variant, and passes only
            // the module code.
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 28);
            __builder.AddAttribute(5, "Customid", 203);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
