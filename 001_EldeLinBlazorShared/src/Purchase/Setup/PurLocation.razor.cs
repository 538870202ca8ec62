/*
 * Lists locations through the shared locations component scoped to the purchase module, with an
 * explanation panel. It shares Screenid 29 with the location reports page but uses a different
 * Customid.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/Locations")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurLocation : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.Locations>(0);
            // The single-location view lives at the "/PUR/Locations/{LocationId}" route on a
            // separate page.
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 29);
            __builder.AddAttribute(5, "Customid", 211);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
