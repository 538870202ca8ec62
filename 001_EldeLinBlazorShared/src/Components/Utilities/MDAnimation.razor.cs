/*
 * Collapses and expands ChildContent with a CSS grid trick. When Visible adds is_open, the outer
 * div's single row grows from 0fr to 1fr, and the inner div's hidden overflow clips the content
 * while the row is short. The 0.2s transition on grid-template-rows animates the height without
 * measuring the content, which stays rendered while collapsed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class MdAnimation : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "wrapper " + (Visible ? "is_open" : ""));
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "inner");
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(5,
                "<style>\n" +
                "    .wrapper {\n" +
                "        display: grid;\n" +
                "        grid-template-rows: 0fr;\n" +
                "        transition: grid-template-rows 0.2s ease-out;\n" +
                "    }\n\n" +
                "        .wrapper.is_open {\n" +
                "            grid-template-rows: 1fr;\n" +
                "        }\n\n" +
                "    .inner {\n" +
                "        overflow: hidden;\n" +
                "    }\n" +
                "</style>");
        }
    }
}
