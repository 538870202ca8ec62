/*
 * Shows the shared barcode setup component for the purchase module, with an explanation panel
 * below. The page holds no state and passes only constants.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.Setup
{
    [Authorize()]
    [Route("/PUR/BarcodeSetups")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurBarcodeSetup : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup.BarcodeSetup>(0);
            // The same shared component is given "PUR" here to scope it to purchase.
            __builder.AddAttribute(1, "ModuleCode", "PUR");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 206);
            __builder.AddAttribute(5, "Customid", 208);
            __builder.AddAttribute(6, "CallerId", 3);
            __builder.CloseComponent();
        }
    }
}
