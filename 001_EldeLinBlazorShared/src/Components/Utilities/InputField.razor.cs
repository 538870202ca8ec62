/*
 * Renders a div with a bold h4 heading showing Title, followed by ChildContent. When Disabled is
 * true, the whole block, heading included, is hidden with display:none rather than left out, so
 * the child content stays in the render tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class InputField : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string Title { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", Disabled ? "display:none;" : "");
            builder.OpenElement(2, "h4");
            builder.AddAttribute(3, "style", "font-weight: bold;\n            font-size: 1.8rem;\n            margin: 0;");
            builder.AddContent(4, Title);
            builder.CloseElement();
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
    }
}
