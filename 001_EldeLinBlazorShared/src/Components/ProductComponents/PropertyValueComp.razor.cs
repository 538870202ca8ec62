/*
 * Renders a labelled field: the label fragment goes into a bold, wrapping flex row and the value
 * fragment into a bordered, padded, light-background panel below it, both inside a block container
 * that breaks long words. Each instance also emits the style block that defines these three
 * classes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class PropertyValueComp : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public RenderFragment PropertyLabel { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The class name keeps its capital P because CSS class selectors are case-sensitive
            // and the style block targets .Property-container exactly.
            builder.AddAttribute(1, "class", "Property-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "property-label");
            builder.AddContent(4, PropertyLabel);
            builder.CloseElement();
            builder.AddMarkupContent(5, "\n    ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "property-value");
            builder.AddContent(8, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(9, "\n\n\n\n\n\n\n");
            builder.AddMarkupContent(10, "<style>\n    .Property-container {\n        display: block;\n        overflow-wrap: break-word;\n    }\n\n    .property-value {\n        border: 1px solid #C7C7C7;\n        border-radius: 4px;\n        overflow-wrap: break-word;\n        padding: .5rem;\n        width: calc(100% - 2rem);\n        background-color: #F9F7F7;\n    }\n\n    .property-label {\n        display: flex;\n        flex-wrap: wrap;\n        align-items: center;\n        font-weight: bold;\n        font-size:12px;\n    }\n</style>");
        }
    }
}
