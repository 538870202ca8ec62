/*
 * Serves the authorized /INV/PriceGroup route inside InventoryLayout. It renders the shared
 * PriceGroup component with ModuleCode "INV", then a ScreenExplantionComp that gets fixed ids.
 * Only the component and the Customid value differ from the /PriceLists page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/INV/PriceGroup")]
public class InvPriceGroup : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PriceGroup>(0);
        builder.AddAttribute(1, "ModuleCode", "INV");
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\n");
        builder.OpenComponent<ScreenExplantionComp>(3);
        builder.AddAttribute(4, "Screenid", 26);
        builder.AddAttribute(5, "Customid", new int?(61));
        builder.AddAttribute(6, "CallerId", 2);
        builder.CloseComponent();
    }
}
