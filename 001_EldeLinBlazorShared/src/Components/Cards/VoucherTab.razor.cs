/*
 * Shows its child content only while the cascading ActiveTab string equals its Tab name, so tabs
 * with distinct names inside a VoucherCard display one at a time.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.Cards;

public class VoucherTab: ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [CascadingParameter] public string ActiveTab { get; set; }
    [Parameter] public string Tab { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        if (ActiveTab == Tab)
        {
            builder.AddContent(0, ChildContent);
        }
    }
}
