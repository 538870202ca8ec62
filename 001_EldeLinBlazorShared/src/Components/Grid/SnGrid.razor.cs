/*
 * Holds the shared state of a lightweight grid: its rows, the columns that register themselves
 * into GridColumns as they initialize, and which item is being edited and how. CallStateHasChanged
 * lets child columns re-render the grid after changing that state.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.Grid
{
    public partial class SnGrid<TItem> : ComponentBase
    {
        [Parameter]
        public List<TItem> Items { get; set; } = new List<TItem>();

        public List<SnGridColumn<TItem>> GridColumns { get; set; } = new List<SnGridColumn<TItem>>();

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public bool AllowEditing { get; set; }

        [Parameter]
        public bool AllowAdding { get; set; }

        [Parameter]
        public RenderFragment ToolBarItems { get; set; }

        #region editing

        /// <summary>
        /// Empty while no column is being edited.
        /// </summary>
        public string IdOfEditColumn { get; set; } = string.Empty;

        public bool IsEditing { get; set; }

        public EditType EditType { get; set; }

        public TItem ItemBeingEdited { get; set; }

        public void CallStateHasChanged()
        {
            StateHasChanged();
        }

        #endregion
    }
}
