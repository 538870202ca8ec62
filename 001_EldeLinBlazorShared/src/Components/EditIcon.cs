/*
 * Emits fixed edit-icon markup as a single static frame, with no parameters and no click handling
 * of its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components
{
    public class EditIcon: ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<span class=\"edit\" b-m3a3oass4m><i class=\"fa-solid fa-pen\" b-m3a3oass4m></i></span>");
        }
    }
}
