/*
 * Renders one th header cell around ChildContent. A Width such as "5%" becomes the inline style
 * "width:5%", and a null or empty Width leaves the style empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableHeaderColumn : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public string? Width { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "style", string.IsNullOrEmpty(Width) ? "" : "width:" + Width);
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
