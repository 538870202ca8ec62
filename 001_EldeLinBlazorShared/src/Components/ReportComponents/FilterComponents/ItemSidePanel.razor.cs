/*
 * Wraps caller-supplied ChildContent in a div headed by an h4 that shows Title in bold at a large
 * size, set through an inline style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class ItemSidePanel:ComponentBase
{
    [Parameter]
    public  RenderFragment ChildContent { get; set; } = default!;
    [Parameter]
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// The sequence numbers are constants, so Blazor's diff can match each element across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.OpenElement(1, "h4");
        builder.AddAttribute(2, "style", "font-weight: bold;font-size: 1.8rem;margin: 0;");
        builder.AddContent(3, Title);
        builder.CloseElement();
        builder.AddMarkupContent(4, "\n    ");
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}
