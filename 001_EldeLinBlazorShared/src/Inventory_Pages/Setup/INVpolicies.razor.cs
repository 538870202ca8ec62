/*
 * Authorized page at /Policies that shows the shared policies component for the "INV" module,
 * followed by a screen explanation panel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Inventory_Pages.Setup;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup
{
    [Authorize]
    [Route("/Policies")]
    [Layout(typeof(UserMLayout))]
    public class InventoryPolices : ComponentBase
    {
        /// <summary>
        /// There are no parameters, so every render emits the same frames. The sequence numbers run
        /// 0 to 5 in source order and must stay constant between renders.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Policies>(0);
            __builder.AddAttribute(1, "ModuleCode", "INV");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\n");
            __builder.OpenComponent<ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 30);
            __builder.AddAttribute(5, "Customid", (int?)206);
            __builder.CloseComponent();
        }
    }
}
