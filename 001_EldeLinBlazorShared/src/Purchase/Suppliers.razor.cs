/*
 * Shows the shared suppliers component and an explanation panel. Both get CallerId 3, and the page
 * itself holds no state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Authorize()]
    [Route("/PUR/Suppliers")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class Suppliers : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Pages.SuppliersComp>(0);
            // Unlike the purchase setup pages, this one passes CallerId instead of ModuleCode. The
            // value matches the CallerId every explanation panel in these pages receives.
            __builder.AddAttribute(1, "CallerId", 3);
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 12);
            __builder.AddAttribute(5, "Customid", 156);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
