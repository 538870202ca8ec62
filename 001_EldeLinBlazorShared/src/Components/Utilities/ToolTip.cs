/*
 * Renders an info icon whose title attribute shows ToolTipTxt as the browser's hover tip, or
 * renders nothing when Visible is false.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public class ToolTip: ComponentBase
{
    [Parameter] public string ToolTipTxt { get; set; } = string.Empty;
    [Parameter] public bool Visible { get; set; } = true;
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (Visible)
        {
        __builder.OpenElement(0, "span");
        __builder.AddAttribute(1, "class", "e-icons e-circle-info e-btn-icon");
        // The tip comes from the native title attribute, so it uses the browser's own styling and
        // delay.
        __builder.AddAttribute(2, "title", ToolTipTxt);
        __builder.AddAttribute(3, "style", "cursor: help");
        __builder.CloseElement();
        }
    }
}
