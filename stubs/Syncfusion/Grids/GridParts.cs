// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the settings components placed inside a grid.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>What a grid offers the components placed inside it: a place to register, and a re-render on change.</summary>
    internal interface IGridParent
    {
        GridParts Parts { get; }

        void PartChanged();
    }

    /// <summary>The settings components that registered with a grid.</summary>
    internal sealed class GridParts
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridEditSettings EditSettings { get; set; }
        public GridPageSettings PageSettings { get; set; }
        public GridFilterSettings FilterSettings { get; set; }
        public GridSelectionSettings SelectionSettings { get; set; }
        public GridTextWrapSettings TextWrapSettings { get; set; }
        public GridGroupSettings GroupSettings { get; set; }
        public GridSearchSettings SearchSettings { get; set; }
        public GridTemplates Templates { get; set; }
        public List<GridSortColumn> SortColumns { get; } = new List<GridSortColumn>();
        public List<GridAggregate> Aggregates { get; } = new List<GridAggregate>();
        public GridKeySettings KeySettings { get; set; }
        public object Events { get; set; }
    }

    /// <summary>Base of the settings components: registers with the grid around it and asks it to re-render on change.</summary>
    public abstract class GridPart : ComponentBase, IDisposable
    {
        private string signature;

        [CascadingParameter]
        internal IGridParent Grid { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized()
        {
            if (Grid != null)
            {
                Register(Grid.Parts, true);
            }
        }

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            bool changed = GridChild.Changed(parameters, ref signature);
            await base.SetParametersAsync(parameters);
            if (changed)
            {
                Grid?.PartChanged();
            }
        }

        internal abstract void Register(GridParts parts, bool add);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }

        public virtual void Dispose()
        {
            if (Grid != null)
            {
                Register(Grid.Parts, false);
            }
        }
    }

    internal static class GridChild
    {
        /// <summary>
        /// Whether the plain values (texts, numbers, flags, enums) among the parameters differ from the last
        /// set; templates and objects are left out, since the grid reads them afresh on every render.
        /// </summary>
        public static bool Changed(ParameterView parameters, ref string last)
        {
            var text = new System.Text.StringBuilder();
            foreach (var parameter in parameters)
            {
                if (parameter.Cascading)
                {
                    continue;
                }
                var value = parameter.Value;
                if (value == null || value is string || value is bool || value is Enum || value.GetType().IsPrimitive || value is decimal)
                {
                    text.Append(parameter.Name).Append('=').Append(value).Append(';');
                }
                else if (value is System.Collections.IEnumerable list)
                {
                    text.Append(parameter.Name).Append('=').Append(string.Join(",", list.Cast<object>())).Append(';');
                }
            }
            var now = text.ToString();
            bool changed = last != null && now != last;
            last = now;
            return changed;
        }
    }

    public class GridColumns : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    public class GridEditSettings : GridPart
    {
        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
        [Parameter] public bool AllowEditOnDblClick { get; set; } = true;
        [Parameter] public bool AllowNextRowEdit { get; set; }
        [Parameter] public EditMode Mode { get; set; }
        [Parameter] public NewRowPosition NewRowPosition { get; set; }
        [Parameter] public bool ShowConfirmDialog { get; set; } = true;
        [Parameter] public bool ShowDeleteConfirmDialog { get; set; }
        [Parameter] public DialogSettings Dialog { get; set; }

        /// <summary>The dialog's body in dialog mode; its context is the record being edited.</summary>
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object> FooterTemplate { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.EditSettings = this;
            }
            else if (parts.EditSettings == this)
            {
                parts.EditSettings = null;
            }
        }
    }

    public class DialogSettings
    {
        public string Width { get; set; }
        public string Height { get; set; }
        public string MinHeight { get; set; }
    }

    public class GridPageSettings : GridPart
    {
        [Parameter] public int PageSize { get; set; } = 12;

        /// <summary>How many page-number buttons the pager shows at once.</summary>
        [Parameter] public int PageCount { get; set; } = 8;

        [Parameter] public int CurrentPage { get; set; } = 1;

        /// <summary>true, or the sizes to offer (numbers or texts, "All" for every record).</summary>
        [Parameter] public object PageSizes { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.PageSettings = this;
            }
            else if (parts.PageSettings == this)
            {
                parts.PageSettings = null;
            }
        }
    }

    public class GridFilterSettings : GridPart
    {
        [Parameter] public FilterType Type { get; set; }
        [Parameter] public FilterBarMode Mode { get; set; }
        [Parameter] public int ImmediateModeDelay { get; set; } = 1500;

        /// <summary>The operator the filter bar uses for text (an Operator value).</summary>
        [Parameter] public object Operators { get; set; }

        /// <summary>The filters in force; callers may change them and refresh the grid.</summary>
        [Parameter] public List<GridFilterColumn> Columns { get; set; } = new List<GridFilterColumn>();

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.FilterSettings = this;
            }
            else if (parts.FilterSettings == this)
            {
                parts.FilterSettings = null;
            }
        }
    }

    /// <summary>A column's own filter settings.</summary>
    public class FilterSettings
    {
        public Operator Operator { get; set; }
        public FilterType? Type { get; set; }
    }

    public class GridSelectionSettings : GridPart
    {
        [Parameter] public SelectionMode Mode { get; set; }
        [Parameter] public SelectionType Type { get; set; }
        [Parameter] public CheckboxSelectionType CheckboxMode { get; set; }
        [Parameter] public bool EnableToggle { get; set; } = true;
        [Parameter] public bool PersistSelection { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.SelectionSettings = this;
            }
            else if (parts.SelectionSettings == this)
            {
                parts.SelectionSettings = null;
            }
        }
    }

    /// <summary>The keys that move the edited cell in batch editing ("Tab", "Enter", "shiftTab", ...; empty turns a move off).</summary>
    public class GridKeySettings : GridPart
    {
        [Parameter] public string MoveRightCell { get; set; }
        [Parameter] public string MoveLeftCell { get; set; }
        [Parameter] public string MoveDownCell { get; set; }
        [Parameter] public string MoveUpCell { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.KeySettings = this;
            }
            else if (parts.KeySettings == this)
            {
                parts.KeySettings = null;
            }
        }
    }

    public class GridTextWrapSettings : GridPart
    {
        [Parameter] public WrapMode WrapMode { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.TextWrapSettings = this;
            }
            else if (parts.TextWrapSettings == this)
            {
                parts.TextWrapSettings = null;
            }
        }
    }

    public class GridGroupSettings : GridPart
    {
        /// <summary>The fields the rows are grouped by, in order.</summary>
        [Parameter] public string[] Columns { get; set; }
        [Parameter] public bool ShowDropArea { get; set; } = true;
        [Parameter] public RenderFragment<object> CaptionTemplate { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.GroupSettings = this;
            }
            else if (parts.GroupSettings == this)
            {
                parts.GroupSettings = null;
            }
        }
    }

    public class GridSearchSettings : GridPart
    {
        [Parameter] public string[] Fields { get; set; }
        [Parameter] public Operator Operator { get; set; } = Operator.Contains;
        [Parameter] public bool IgnoreCase { get; set; } = true;
        [Parameter] public bool IgnoreAccent { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.SearchSettings = this;
            }
            else if (parts.SearchSettings == this)
            {
                parts.SearchSettings = null;
            }
        }
    }

    public class GridTemplates : GridPart
    {
        /// <summary>Shown under a row when it is expanded; its context is the row's record.</summary>
        [Parameter] public RenderFragment<object> DetailTemplate { get; set; }

        /// <summary>Renders a whole row (its cells) for a record instead of the columns.</summary>
        [Parameter] public RenderFragment<object> RowTemplate { get; set; }

        [Parameter] public RenderFragment<object> ToolbarTemplate { get; set; }

        [Parameter] public RenderFragment EmptyRecordTemplate { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            if (add)
            {
                parts.Templates = this;
            }
            else if (parts.Templates == this)
            {
                parts.Templates = null;
            }
        }
    }

    public class GridSortSettings : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    public class GridSortColumns : GridSortSettings
    {
    }

    /// <summary>A column the rows are sorted by when the grid first shows.</summary>
    public class GridSortColumn : GridPart
    {
        [Parameter] public string Field { get; set; }
        [Parameter] public SortDirection Direction { get; set; }

        internal override void Register(GridParts parts, bool add)
        {
            parts.SortColumns.Remove(this);
            if (add)
            {
                parts.SortColumns.Add(this);
            }
        }
    }

    public class GridAggregates : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    /// <summary>One summary row under the grid; its GridAggregateColumns say what each column shows.</summary>
    public class GridAggregate : GridPart
    {
        internal List<GridAggregateColumn> Columns { get; } = new List<GridAggregateColumn>();

        internal override void Register(GridParts parts, bool add)
        {
            parts.Aggregates.Remove(this);
            if (add)
            {
                parts.Aggregates.Add(this);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GridAggregate>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }
    }

    public class GridAggregateColumns : GridAggregates
    {
    }

    public class GridAggregateColumn : ComponentBase, IDisposable
    {
        [CascadingParameter] internal GridAggregate Aggregate { get; set; }
        [CascadingParameter] internal IGridParent Grid { get; set; }

        [Parameter] public string Field { get; set; }
        [Parameter] public string ColumnName { get; set; }
        [Parameter] public AggregateType Type { get; set; }
        [Parameter] public string Format { get; set; }

        /// <summary>Shown in the summary row; its context is an AggregateTemplateContext.</summary>
        [Parameter] public RenderFragment<object> FooterTemplate { get; set; }
        [Parameter] public RenderFragment<object> GroupFooterTemplate { get; set; }

        /// <summary>Shown in each group's caption row; its context is the group's AggregateTemplateContext (Key: the group value).</summary>
        [Parameter] public RenderFragment<object> GroupCaptionTemplate { get; set; }

        private string signature;

        protected override void OnInitialized()
        {
            Aggregate?.Columns.Add(this);
        }

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            bool changed = GridChild.Changed(parameters, ref signature);
            await base.SetParametersAsync(parameters);
            if (changed)
            {
                Grid?.PartChanged();
            }
        }

        public void Dispose()
        {
            Aggregate?.Columns.Remove(this);
        }
    }

    /// <summary>What an aggregate footer template receives: the computed values of its column.</summary>
    public class AggregateTemplateContext : Syncfusion.Blazor.Data.AggregateResult
    {
        public string Field { get; set; }

        /// <summary>The value of the group a group footer or caption belongs to.</summary>
        public string Key { get; set; }

        public AggregateTemplateContext()
        {
        }

        internal AggregateTemplateContext(string field)
        {
            Field = field;
        }
    }

    /// <summary>What a column's filter item template receives.</summary>
    public class FilterItemTemplateContext
    {
        public string Field { get; set; }
        public object Value { get; set; }
    }

    public class ValidationRules
    {
        public bool Required { get; set; }
        public bool Number { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public double? Min { get; set; }
        public double? Max { get; set; }
    }

    public class CommandButtonOptions
    {
        public string Content { get; set; }
        public string IconCss { get; set; }
        public string CssClass { get; set; }
        public bool IsPrimary { get; set; }
        public bool Disabled { get; set; }
    }

    /// <summary>A toolbar item of a grid: built-in items are given by name, custom ones as ItemModel.</summary>
    public class ItemModel
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string TooltipText { get; set; }
        public string PrefixIcon { get; set; }
        public Syncfusion.Blazor.Navigations.ItemAlign Align { get; set; }
        public bool Visible { get; set; } = true;
        public bool Disabled { get; set; }
        public string Tag { get; set; }
    }
}

namespace Syncfusion.Blazor.Grids
{
    /// <summary>A filter applied to a column; the grid's FilterSettings.Columns hold the filters in force.</summary>
    public class GridFilterColumn
    {
        public string Field { get; set; }
        public Operator Operator { get; set; } = Operator.Equal;

        /// <summary>"and" or "or": how this filter joins the others on the same column.</summary>
        public string Predicate { get; set; } = "and";
        public object Value { get; set; }
        public bool MatchCase { get; set; }
        public string Uid { get; set; }
    }

    /// <summary>The filter being applied in a Filtering action.</summary>
    public class PredicateModel
    {
        public string Field { get; set; }
        public Operator Operator { get; set; }
        public object Value { get; set; }
        public string Predicate { get; set; }
    }

    /// <summary>The filter being applied, as the screens cast it (PredicateModel&lt;object&gt;).</summary>
    public class PredicateModel<T> : PredicateModel { }
}
