/*
 * Serves the authorized /PriceLists route inside InventoryLayout. It renders the shared PriceList
 * component with ModuleCode "INV", followed by a ScreenExplantionComp that gets fixed Screenid,
 * Customid and CallerId values.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/PriceLists")]
public class InvPriceList : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The literal sequence numbers 0 to 6 must stay unique and increasing so Blazor's diff can
        // match frames between renders.
        builder.OpenComponent<PriceList>(0);
        builder.AddAttribute(1, "ModuleCode", "INV");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\n ");
        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 26);
        builder.AddAttribute(5, "Customid", new int?(198));
        builder.AddAttribute(6, "CallerId", 2);
        builder.CloseComponent();
    }
}
