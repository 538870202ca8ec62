/*
 * Wraps ChildContent in a full-width span whose CSS class reflects the Invalid and TextIsRed
 * flags. The span is followed by a style block that defines both classes, and every instance emits
 * that same block again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class InvalidDataIndicator : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public bool Invalid { get; set; }
        [Parameter] public bool TextIsRed { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", GetClass());
            builder.AddAttribute(2, "style", "width: 100%");
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
            builder.AddMarkupContent(4,
                "<style>\n" +
                "    .invalid-class {\n" +
                "        display: flex;\n" +
                "        padding: 5px;\n" +
                "        background-color: #df49499e;\n" +
                "        border-radius: 10px;\n" +
                "    }\n\n" +
                "    .invalid-Text{\n" +
                "        padding: 5px;\n" +
                "        color: red;\n" +
                "        font-weight: bolder;\n" +
                "    }\n\n" +
                "</style>");
        }

        /// <summary>
        /// With Invalid false, no class is applied whatever TextIsRed is. Otherwise the content
        /// gets a tinted, rounded background, or red bold text when TextIsRed is set. For example,
        /// Invalid=true and TextIsRed=false give "invalid-class".
        /// </summary>
        private string GetClass()
        {
            if (!Invalid)
            {
                return string.Empty;
            }
            if (!TextIsRed)
            {
                return "invalid-class";
            }
            else
            {
                return "invalid-Text";
            }

        }
    }
}
