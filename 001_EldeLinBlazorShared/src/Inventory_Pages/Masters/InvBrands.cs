/*
 * Serves /Brands to authorized users inside InventoryLayout. It hosts the Brands component with
 * ModuleCode "INV", followed by ScreenExplantionComp with Screenid 39, Customid 224 and CallerId
 * 2.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Syncfusion.Blazor.Grids;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Route("/Brands")]
    [Layout(typeof(InventoryLayout))]
    public class InvBrands: ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Masters.Brands>(0);
            __builder.AddAttribute(1, "ModuleCode", "INV");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n     ");
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            // TypeCheck<int> only makes the compiler confirm the literal's type and returns it
            // unchanged. The bare string ModuleCode gets no such check, so a wrong parameter name
            // fails only at run time.
            __builder.AddAttribute(4, "Screenid", RuntimeHelpers.TypeCheck<int>(39));
            __builder.AddAttribute(5, "Customid", RuntimeHelpers.TypeCheck<int?>(224));
            __builder.AddAttribute(6, "CallerId", RuntimeHelpers.TypeCheck<int>(2));
            __builder.CloseComponent();
        }
    }
}
