// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the grid's enums, with the values the callers use.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>What a grid action is; carried by ActionEventArgs.RequestType.</summary>
    public enum Action
    {
        /// <summary>
        /// Only these actions exist in this stub; the package's Action also has others, such as
        /// Grouping and Reorder.
        /// </summary>
        None,
        Add,
        BeginEdit,
        Save,
        Delete,
        Cancel,
        Refresh,
        BeforeRefresh,
        Paging,
        Sorting,
        Filtering,
        ClearFiltering,
        FilterBeforeOpen,
        FilterBefore,
        BeforeFilterMenuOpen,
        Searching,
        Expand,
        Collapse
    }

    public enum EditMode
    {
        Normal,
        Dialog,
        Batch
    }

    public enum NewRowPosition
    {
        Top,
        Bottom
    }

    public enum TextAlign
    {
        Left,
        Right,
        Center
    }

    public enum ClipMode
    {
        Clip,
        Ellipsis,
        EllipsisWithTooltip
    }

    public enum FilterType
    {
        FilterBar,
        Excel,
        Menu,
        CheckBox
    }

    public enum FilterBarMode
    {
        OnEnter,
        Immediate
    }

    public enum SelectionMode
    {
        Row,
        Cell,
        Both
    }

    public enum SelectionType
    {
        Single,
        Multiple
    }

    public enum CheckboxSelectionType
    {
        Default,
        ResetOnRowClick
    }

    public enum CommandButtonType
    {
        None,
        Edit,
        Delete,
        Save,
        Cancel,
        Update
    }

    public enum ColumnType
    {
        None,
        String,
        Number,
        Boolean,
        Date,
        DateTime,
        DateOnly,
        CheckBox
    }

    public enum EditType
    {
        DefaultEdit,
        NumericEdit,
        BooleanEdit,
        DatePickerEdit,
        DropDownEdit
    }

    public enum AggregateType
    {
        /// <summary>
        /// The package also offers Average, Min, Max, TrueCount and FalseCount, which this stub
        /// lacks.
        /// </summary>
        Sum,
        Count,
        Custom
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }

    public enum WrapMode
    {
        Both,
        Header,
        Content
    }

    public enum GridLine
    {
        Default,
        Both,
        Horizontal
    }

    public enum AdaptiveMode
    {
        Desktop,
        Mobile,
        Phone,
        Both,
        MobileSettings,
        MobileWindowTabletPortrait,
        AutoDatabound
    }

    public enum RowDirection
    {
        Horizontal,
        Vertical,
        Both
    }
}
