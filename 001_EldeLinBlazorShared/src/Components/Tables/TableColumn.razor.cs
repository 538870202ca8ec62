/*
 * Renders one td for a data row, with data-label from DataAttr, colspan from ColSpan (1 by
 * default) and an inline width style. A Width of "5%" gives style "width:5%", while a null or
 * empty Width gives an empty style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Tables
{
    public class TableColumn : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public int ColSpan { get; set; } = 1;
        [Parameter] public string? DataAttr { get; set; }
        [Parameter] public string? Width { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "data-label", DataAttr);
            builder.AddAttribute(2, "colspan", ColSpan);
            builder.AddAttribute(3, "style", string.IsNullOrEmpty(Width) ? "" : "width:" + Width);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }
}
