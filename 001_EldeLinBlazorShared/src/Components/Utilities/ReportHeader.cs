/*
 * Renders a page header: the Title as a bold, centered h1, followed by ChildContent in a flex
 * container with a larger font.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public class ReportHeader: ComponentBase
{

    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public RenderFragment ChildContent { get; set; } = null!;
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Sequence numbers are fixed constants so the renderer can match elements between renders.
        // Keep them unique and unchanged when editing.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex justify-content-between mb-4");
        __builder.OpenElement(2, "h1");
        __builder.AddAttribute(3, "style", "font-weight: bold; width:100%; text-align:center;");
        __builder.AddContent(4, Title);
        __builder.CloseElement();
        // Whitespace markup between the heading and the child container.
        __builder.AddMarkupContent(5, "\n    ");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "d-flex gap-2");
        __builder.AddAttribute(8, "style", "font-size:2rem;");
        __builder.AddContent(9, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
