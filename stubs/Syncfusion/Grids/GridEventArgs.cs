// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the arguments the grid's events carry.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A grid action (add, edit, save, delete, cancel, paging, sorting, filtering, ...) before or after it happens.</summary>
    public class ActionEventArgs<T>
    {
        public Action RequestType { get; set; }

        /// <summary>"Add" or "Edit" when a record is saved.</summary>
        public string Action { get; set; }

        /// <summary>The record the action is about (for a save, the edited record).</summary>
        public T Data { get; set; }

        /// <summary>The record as it was before editing.</summary>
        public T PreviousData { get; set; }

        public T RowData { get; set; }

        public int RowIndex { get; set; } = -1;

        public int Index { get; set; } = -1;

        /// <summary>Set by the handler to stop the action.</summary>
        public bool Cancel { get; set; }

        public bool PreventRender { get; set; }

        public string ColumnName { get; set; }

        public string CurrentFilteringColumn { get; set; }

        public PredicateModel CurrentFilterObject { get; set; }

        /// <summary>In FilterBeforeOpen, the handler may set the operators the filter offers (objects with Text and Value).</summary>
        public List<object> FilterOperators { get; set; }

        public string SearchString { get; set; }

        public int CurrentPage { get; set; }

        public int PreviousPage { get; set; }

        public string Direction { get; set; }
    }

    public class BeginEditArgs<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Lets a RowDataBound handler add classes and styles to a row.</summary>
    public class RowDOM
    {
        private readonly List<string> classes;
        private readonly List<string> styles;

        internal RowDOM(List<string> classes, List<string> styles)
        {
            this.classes = classes;
            this.styles = styles;
        }

        public void AddClass(IEnumerable<string> classNames)
        {
            if (classNames != null)
            {
                classes.AddRange(classNames.Where(c => !string.IsNullOrWhiteSpace(c) && !classes.Contains(c)));
            }
        }

        public void AddStyle(string[] styleNames)
        {
            if (styleNames != null)
            {
                styles.AddRange(styleNames.Where(s => !string.IsNullOrWhiteSpace(s)));
            }
        }
    }

    /// <summary>Lets a QueryCellInfo handler add classes and styles to a cell.</summary>
    public class CellDOM
    {
        internal List<string> Classes { get; } = new List<string>();
        internal List<string> Styles { get; } = new List<string>();

        public void AddClass(string[] classNames)
        {
            if (classNames != null)
            {
                Classes.AddRange(classNames.Where(c => !string.IsNullOrWhiteSpace(c)));
            }
        }

        public void AddStyle(string[] styleNames)
        {
            if (styleNames != null)
            {
                Styles.AddRange(styleNames.Where(s => !string.IsNullOrWhiteSpace(s)));
            }
        }
    }

    public class RowDataBoundEventArgs<T>
    {
        public T Data { get; set; }
        public RowDOM Row { get; set; }
        public bool PreventRender { get; set; }
    }

    /// <summary>A check box in the grid changed.</summary>
    public class CheckBoxChangeEventArgs<T>
    {
    }

    public class QueryCellInfoEventArgs<T>
    {
        public T Data { get; set; }
        public GridColumn Column { get; set; }
        public CellDOM Cell { get; set; }
    }

    public class RowSelectingEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public bool Cancel { get; set; }
    }

    public class RowSelectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public List<int> RowIndexes { get; set; }
        public int PreviousRowIndex { get; set; } = -1;
        public bool IsHeaderCheckboxClicked { get; set; }
        public bool Cancel { get; set; }
    }

    public class RowDeselectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public List<int> RowIndexes { get; set; }
        public bool IsHeaderCheckboxClicked { get; set; }
        public bool Cancel { get; set; }
    }

    public class CellSelectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public int CellIndex { get; set; }
        public bool Cancel { get; set; }
    }

    public class RecordClickEventArgs<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
        public int CellIndex { get; set; }
        public GridColumn Column { get; set; }
    }

    public class RecordDoubleClickEventArgs<T> : RecordClickEventArgs<T>
    {
    }

    public class CommandClickEventArgs<T>
    {
        public T RowData { get; set; }
        public GridCommandColumn CommandColumn { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>A cell of a batch-edited row being saved: the handler may change Value or cancel.</summary>
    public class CellSaveArgs<T>
    {
        /// <summary>"Add" for a row added in this batch, else "Edit".</summary>
        public string Action { get; set; }
        public string ColumnName { get; set; }
        public object Value { get; set; }
        public object PreviousValue { get; set; }
        public T RowData { get; set; }
        public T Data { get; set; }
        public bool Cancel { get; set; }

        /// <summary>Whether the cell's value differs from the value it had before the edit.</summary>
        public bool IsChangeHappend() => !Syncfusion.Blazor.StandIn.FieldReader.SameValue(Value, PreviousValue);
    }

    public class BeforeBatchAddArgs<T>
    {
        /// <summary>The new record; the handler may fill it in or replace it.</summary>
        public T DefaultData { get; set; }

        /// <summary>The new record, as DefaultData.</summary>
        public T RowData { get => DefaultData; set => DefaultData = value; }
        public bool Cancel { get; set; }
    }

    public class BeforeBatchDeleteArgs<T>
    {
        public T RowData { get; set; }

        /// <summary>The condition that picks the row out by its primary key.</summary>
        public List<Syncfusion.Blazor.Data.WhereFilter> Where { get; set; }
        public int RowIndex { get; set; }
        public bool Cancel { get; set; }
    }

    public class BeforeBatchSaveArgs<T>
    {
        public BatchChanges<T> BatchChanges { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>The pending changes of batch editing.</summary>
    public class BatchChanges<T>
    {
        public List<T> AddedRecords { get; set; } = new List<T>();
        public List<T> ChangedRecords { get; set; } = new List<T>();
        public List<T> DeletedRecords { get; set; } = new List<T>();
    }

    /// <summary>A key pressed in a grid cell.</summary>
    public class CellKeyDownEventArgs
    {
        public int KeyCode { get; set; }
        public string ColumnName { get; set; }
    }

    public class ContextMenuItemModel
    {
        public string Id { get; set; }
        public bool Disabled { get; set; }
        public bool Separator { get; set; }
        public string Text { get; set; }
        public string Target { get; set; }
        public string IconCss { get; set; }
    }

    public class RowInfo<T>
    {
        public T RowData { get; set; }
        public int RowIndex { get; set; }
        public GridColumn Column { get; set; }
    }

    public class ContextMenuClickEventArgs<T>
    {
        public ContextMenuItemModel Item { get; set; }
        public RowInfo<T> RowInfo { get; set; }
        public GridColumn Column { get; set; }
    }

    public class ContextMenuOpenEventArgs<T>
    {
        public ContextMenuModel ContextMenu { get; set; }
        public RowInfo<T> RowInfo { get; set; }
        public GridColumn Column { get; set; }
        public bool Cancel { get; set; }
    }
}
