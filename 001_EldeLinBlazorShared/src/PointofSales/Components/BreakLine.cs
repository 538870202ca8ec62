/*
 * Renders a horizontal rule with the class hr-5, followed by a style block that colours hr
 * elements and gives hr-5 a 3px double orange top border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public class BreakLine: ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<hr class=\"hr-5\">\n\n");
            // The style element is emitted with every instance, and its rules apply to the whole
            // page.
            __builder.AddMarkupContent(1, "<style>\n    hr {\n        background-color: #8d1750;\n        padding: 0;\n    }\n\n        hr.hr-5 {\n            border: 0;\n            border-top: 3px double #f96b01;\n        }\n</style>");
        }
    }
}
