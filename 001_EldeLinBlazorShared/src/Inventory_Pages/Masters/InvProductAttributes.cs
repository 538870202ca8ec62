/*
 * Serves /ProductAttributes to authorized users inside InventoryLayout. It hosts
 * ProductAttributesV2 with ModuleCode "INV", followed by ScreenExplantionComp with Screenid 28,
 * Customid 202 and CallerId 2.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Syncfusion.Blazor.Grids;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Route("/ProductAttributes")]
    [Layout(typeof(InventoryLayout))]
    public class InvProductAttributes : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Masters.ProductAttributesV2>(0);
            __builder.AddAttribute(1, "ModuleCode", "INV");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", RuntimeHelpers.TypeCheck<int>(28));
            // Customid is declared as a nullable int, so 202 is checked as int? at compile time.
            // Passing null here would also type-check.
            __builder.AddAttribute(5, "Customid", RuntimeHelpers.TypeCheck<int?>(202));
            __builder.AddAttribute(6, "CallerId", RuntimeHelpers.TypeCheck<int>(2));
            __builder.CloseComponent();
        }
    }
}
