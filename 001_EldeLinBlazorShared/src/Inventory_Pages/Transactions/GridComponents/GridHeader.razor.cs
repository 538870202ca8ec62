/*
 * Renders a grid column header as a flex row, with the title on the left and a ToolTip component
 * carrying ToolTipTxt pushed to the right by space-between.
 */
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class GridHeader : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "\n    display: flex;\n    justify-content: space-between;\n    align-items: center;\n");
            builder.OpenElement(2, "span");
            builder.AddContent(3, HeaderTitle);
            builder.CloseElement();
            // Only a null ToolTipTxt drops the tooltip; MdGridColumn passes its nullable
            // HeaderToolTip through, so an unset tooltip there arrives here as null and is
            // omitted.
            if (ToolTipTxt != null)
            {
                builder.OpenComponent<ToolTip>(4);
                builder.AddAttribute(5, "ToolTipTxt", ToolTipTxt);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        [Parameter]
        public string HeaderTitle { get; set; } = string.Empty;

        [Parameter]
        public string ToolTipTxt { get; set; } = string.Empty;
    }
}
