/*
 * Shows the shared policies component scoped to the purchase module, with an explanation panel.
 * Both components get fixed values, and the page keeps no state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/Policies")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PPolices : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Policies>(0);
            // ModuleCode is the only input the shared component gets from here. The sibling setup
            // pages pass the same "PUR" value.
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 30);
            __builder.AddAttribute(5, "Customid", 207);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
