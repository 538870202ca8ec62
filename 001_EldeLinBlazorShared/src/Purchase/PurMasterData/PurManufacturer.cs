/*
 * Serves the authorized /PUR/Manufacturers page inside PurchaseLayout: the shared Manufacturers
 * master screen runs with module code PUR, and a ScreenExplantionComp below it gets this screen's
 * fixed ids.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase.PurMasterData;

[Authorize]

[Route("/PUR/Manufacturers")]
[Layout(typeof(PurchaseLayout))]
public class PurManufacturer : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Masters.Manufacturers>(0);
        // The attribute name must match a parameter on Manufacturers exactly, or rendering fails
        // with no matching parameter.
        __builder.AddAttribute(1, "ModuleCode", "PUR");
        __builder.CloseComponent();
        __builder.AddMarkupContent(2, "\n ");
        __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
        __builder.AddAttribute(4, "Screenid", 40);
        __builder.AddAttribute(5, "Customid", (int?)225);
        __builder.AddAttribute(6, "CallerId", 3);
        __builder.CloseComponent();
    }
}
