// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the grid's events and what they hand their handlers.
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Navigations;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>Placed inside an SfGrid: the handlers of the grid's events.</summary>
    public class GridEvents<TValue> : ComponentBase, IDisposable
    {
        [CascadingParameter] internal IGridParent Grid { get; set; }

        /// <summary>
        /// Only these handlers exist in this stub; the package's GridEvents has more, among them
        /// PdfQueryCellInfoEvent and PdfHeaderQueryCellInfoEvent.
        /// </summary>
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionBegin { get; set; }
        [Parameter] public EventCallback<ActionEventArgs<TValue>> OnActionComplete { get; set; }
        [Parameter] public EventCallback<BeginEditArgs<TValue>> OnBeginEdit { get; set; }
        [Parameter] public EventCallback<RowSelectingEventArgs<TValue>> RowSelecting { get; set; }
        [Parameter] public EventCallback<RowSelectEventArgs<TValue>> RowSelected { get; set; }
        [Parameter] public EventCallback<RowDeselectEventArgs<TValue>> RowDeselected { get; set; }
        [Parameter] public EventCallback<CellSelectEventArgs<TValue>> CellSelected { get; set; }
        [Parameter] public EventCallback<RecordClickEventArgs<TValue>> OnRecordClick { get; set; }
        [Parameter] public EventCallback<RecordDoubleClickEventArgs<TValue>> OnRecordDoubleClick { get; set; }
        [Parameter] public EventCallback<CommandClickEventArgs<TValue>> CommandClicked { get; set; }
        [Parameter] public EventCallback<ClickEventArgs> OnToolbarClick { get; set; }
        [Parameter] public EventCallback<RowDataBoundEventArgs<TValue>> RowDataBound { get; set; }
        [Parameter] public EventCallback<QueryCellInfoEventArgs<TValue>> QueryCellInfo { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }
        [Parameter] public EventCallback<CellSaveArgs<TValue>> OnCellSave { get; set; }
        [Parameter] public EventCallback<CellSaveArgs<TValue>> CellSaved { get; set; }
        [Parameter] public EventCallback<BeforeBatchAddArgs<TValue>> OnBatchAdd { get; set; }
        [Parameter] public EventCallback<BeforeBatchDeleteArgs<TValue>> OnBatchDelete { get; set; }
        [Parameter] public EventCallback<BeforeBatchSaveArgs<TValue>> OnBatchSave { get; set; }
        [Parameter] public EventCallback<ContextMenuClickEventArgs<TValue>> ContextMenuItemClicked { get; set; }
        [Parameter] public EventCallback<ContextMenuOpenEventArgs<TValue>> ContextMenuOpen { get; set; }
        [Parameter] public Action<ExcelQueryCellInfoEventArgs<TValue>> ExcelQueryCellInfoEvent { get; set; }
        [Parameter] public Action<ExcelAggregateEventArgs> ExcelAggregateTemplateInfo { get; set; }

        protected override void OnInitialized()
        {
            if (Grid != null)
            {
                Grid.Parts.Events = this;
            }
        }

        public void Dispose()
        {
            if (Grid != null && Grid.Parts.Events == this)
            {
                Grid.Parts.Events = null;
            }
        }
    }
}
