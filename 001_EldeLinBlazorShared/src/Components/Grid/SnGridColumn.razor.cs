/*
 * Column definition that adds itself to the cascading SnGrid on initialization and asks the grid
 * to re-render so the column appears. GetFieldValue turns a row's Field property into display text
 * by reflection.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.Grid
{
    public partial class SnGridColumn<TItem> : ComponentBase
    {
        [Parameter]
        public string HeaderText { get; set; } = string.Empty;

        [Parameter]
        public RenderFragment HeaderTemplate { get; set; }

        [CascadingParameter]
        public TItem Item { get; set; }

        [CascadingParameter]
        public SnGrid<TItem> snGrid { get; set; }

        [Parameter]
        public RenderFragment<TItem> Template { get; set; }

        [Parameter]
        public RenderFragment<TItem> EditTemplate { get; set; }

        [Parameter]
        public string Field { get; set; } = string.Empty;

        [Parameter]
        public bool IsPrimaryKey { get; set; }

        [Parameter]
        public bool IsVisible { get; set; }

        [Parameter]
        public bool AllowEditing { get; set; }

        protected override void OnInitialized()
        {
            // Columns are appended in the order they initialize; without a cascading grid nothing
            // is registered.
            snGrid?.GridColumns.Add(this);
            snGrid?.CallStateHasChanged();
        }

        public string GetFieldValue(TItem item)
        {
            // Each step is null-conditional, so a null item, a Field naming no public property, or
            // a null value all give an empty string; e.g. Field "Name" on a row whose Name is
            // "Pen" gives "Pen".
            return item?.GetType()?.GetProperty(Field)?.GetValue(item)?.ToString() ?? string.Empty;
        }
    }
}
