/*
 * Renders its child content only when its Tab value equals the cascaded ActiveTab, so only tabs
 * that match the cascaded value appear.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public class MdTab : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Tab { get; set; } = string.Empty;
        [CascadingParameter] public string ActiveTab { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The comparison is ordinal and case-sensitive.
            if (Tab.Equals(ActiveTab))
            {
                __builder.AddContent(0, ChildContent);
            }
        }
    }
}
