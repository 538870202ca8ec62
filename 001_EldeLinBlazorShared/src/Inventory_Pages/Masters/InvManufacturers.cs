/*
 * Serves /Manufacturers to authorized users inside InventoryLayout. It hosts the Manufacturers
 * component with ModuleCode "INV", followed by ScreenExplantionComp with Screenid 40, Customid 225
 * and CallerId 2.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Syncfusion.Blazor.Grids;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Route("/Manufacturers")]
    [Layout(typeof(InventoryLayout))]
    public class InvManufacturers:ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Masters.Manufacturers>(0);
            // ModuleCode is matched to a Manufacturers parameter by name when parameters are set,
            // so a misspelt name throws at run time rather than failing the build.
            __builder.AddAttribute(1, "ModuleCode", "INV");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n ");
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", RuntimeHelpers.TypeCheck<int>(40));
            __builder.AddAttribute(5, "Customid", RuntimeHelpers.TypeCheck<int?>(225));
            __builder.AddAttribute(6, "CallerId", RuntimeHelpers.TypeCheck<int>(2));
            __builder.CloseComponent();
        }
    }
}
