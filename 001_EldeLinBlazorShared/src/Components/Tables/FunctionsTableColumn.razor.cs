/*
 * Renders one table cell whose ChildContent is wrapped in an inner div, so the contents get a
 * block container of their own instead of sitting directly inside the td.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class FunctionsTableColumn : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            builder.OpenElement(1, "div");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
