using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// The page's title in a PageTemplate's top row: the caller's text or heading as content, or
    /// the text given as Value.
    /// </summary>
    public class Title : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string Value { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-title");
            if (ChildContent != null)
            {
                builder.AddContent(2, ChildContent);
            }
            else
            {
                builder.AddContent(3, Value);
            }
            builder.CloseElement();
        }
    }
}
