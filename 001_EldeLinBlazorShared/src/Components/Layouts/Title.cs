using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// The page's title in a PageTemplate's top row: plain text (PagedListTemplate) or the
    /// caller's own heading.
    /// </summary>
    public class Title : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-title");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
