/*
 * Opens the grid's column list with a checkbox column placed ahead of whatever columns the caller
 * supplies, so each grid built with it starts with a selection checkbox.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class MdGridColumns : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumns>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<MdGridColumn>(2);
                // Type CheckBox sends MdGridColumn down its short branch, which renders a checkbox
                // column 50 wide.
                columnsBuilder.AddAttribute(3, "Type", ColumnType.CheckBox);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(4, "\n    ");
                columnsBuilder.AddContent(5, ChildContent);
            }));
            builder.CloseComponent();
        }

        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;
    }
}
