// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the columns of a grid and their command buttons.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    public class GridColumn : ComponentBase, IDisposable
    {
        private string signature;

        [CascadingParameter] internal IGridParent Grid { get; set; }

        [CascadingParameter] internal GridColumn ParentColumn { get; set; }

        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string MinWidth { get; set; }
        [Parameter] public string MaxWidth { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public TextAlign? HeaderTextAlign { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public bool AllowEditing { get; set; } = true;
        [Parameter] public bool AllowAdding { get; set; } = true;
        [Parameter] public bool AllowDeleting { get; set; } = true;
        [Parameter] public bool AllowFiltering { get; set; } = true;
        [Parameter] public bool AllowSorting { get; set; } = true;
        [Parameter] public bool AllowGrouping { get; set; } = true;
        [Parameter] public bool AllowSearching { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; } = true;

        /// <summary>Whether a double click on this column's cells opens the row for editing.</summary>
        [Parameter] public bool AllowEditOnDblClick { get; set; } = true;
        [Parameter] public bool AutoFit { get; set; }
        [Parameter] public bool ShowInColumnChooser { get; set; } = true;
        [Parameter] public bool DisplayAsCheckBox { get; set; }
        [Parameter] public bool EnableGroupByFormat { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public EditType EditType { get; set; }
        [Parameter] public ValidationRules ValidationRules { get; set; }
        [Parameter] public object DefaultValue { get; set; }
        [Parameter] public IDictionary<string, object> CustomAttributes { get; set; }
        [Parameter] public FilterSettings FilterSettings { get; set; }

        /// <summary>Where the column stands among the grid's columns.</summary>
        [Parameter] public int Index { get; set; } = -1;

        /// <summary>The cell's content; its context is the row's record.</summary>
        [Parameter] public RenderFragment<object> Template { get; set; }

        /// <summary>The editor shown while the row is edited; its context is the record being edited.</summary>
        [Parameter] public RenderFragment<object> EditTemplate { get; set; }

        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterTemplate { get; set; }
        [Parameter] public RenderFragment<object> FilterItemTemplate { get; set; }

        /// <summary>Command buttons (GridCommandColumns) or stacked columns.</summary>
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal List<GridCommandColumn> Commands { get; } = new List<GridCommandColumn>();

        /// <summary>The columns stacked under this one's header; null when there are none.</summary>
        public List<GridColumn> Columns { get; private set; }

        /// <summary>A name of the column that stays the same while it lives.</summary>
        public string Uid { get; } = "grid-column" + System.Threading.Interlocked.Increment(ref lastUid);

        private static int lastUid;

        /// <summary>Set through ShowColumnAsync / HideColumnAsync and the column chooser.</summary>
        internal bool? ShownByGrid { get; set; }

        internal bool IsShown => ShownByGrid ?? Visible;

        internal bool IsCheckBox => Type == ColumnType.CheckBox;

        internal string Title => HeaderText ?? Field ?? string.Empty;

        protected override void OnInitialized()
        {
            if (Grid != null && !Grid.Parts.Columns.Contains(this))
            {
                Grid.Parts.Columns.Add(this);
            }
            if (ParentColumn != null)
            {
                ParentColumn.Columns ??= new List<GridColumn>();
                ParentColumn.Columns.Add(this);
            }
        }

        public override async Task SetParametersAsync(ParameterView parameters)
        {
            bool changed = GridChild.Changed(parameters, ref signature);
            if (changed && parameters.TryGetValue<bool>(nameof(Visible), out var visible) && visible != Visible)
            {
                ShownByGrid = null;
            }
            await base.SetParametersAsync(parameters);
            if (changed)
            {
                Grid?.PartChanged();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GridColumn>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        /// <summary>Whether the cell shows a text looked up elsewhere rather than the field's own value.</summary>
        internal virtual bool ShowsLookedUpText => false;

        /// <summary>The text a cell of this column shows for a record.</summary>
        internal virtual string DisplayText(object record)
        {
            return FieldReader.Text(record, Field, Format);
        }

        /// <summary>The choices an editor of this column offers, as value and text; null for a free editor.</summary>
        internal virtual IEnumerable<KeyValuePair<object, string>> Choices(IEnumerable<object> records)
        {
            if (EditType != EditType.DropDownEdit)
            {
                return null;
            }
            return records.Select(r => FieldReader.Get(r, Field)).Where(v => v != null).Distinct()
                .Select(v => new KeyValuePair<object, string>(v, FieldReader.Format(v, Format)));
        }

        public void Dispose()
        {
            Grid?.Parts.Columns.Remove(this);
            ParentColumn?.Columns?.Remove(this);
        }
    }

    /// <summary>A column that stores a key and shows the matching record's text from ForeignDataSource.</summary>
    public class GridForeignColumn<TValue> : GridColumn
    {
        [Parameter] public IEnumerable<TValue> ForeignDataSource { get; set; }
        [Parameter] public string ForeignKeyField { get; set; }
        [Parameter] public string ForeignKeyValue { get; set; }

        private object Lookup(object key)
        {
            if (key == null || ForeignDataSource == null)
            {
                return null;
            }
            var keyField = ForeignKeyField ?? Field;
            return ForeignDataSource.FirstOrDefault(item => FieldReader.SameValue(FieldReader.Get(item, keyField), key));
        }

        internal override bool ShowsLookedUpText => true;

        internal override string DisplayText(object record)
        {
            var key = FieldReader.Get(record, Field);
            var match = Lookup(key);
            return match == null ? FieldReader.Format(key, Format) : FieldReader.Text(match, ForeignKeyValue, Format);
        }

        internal override IEnumerable<KeyValuePair<object, string>> Choices(IEnumerable<object> records)
        {
            var keyField = ForeignKeyField ?? Field;
            return (ForeignDataSource ?? Enumerable.Empty<TValue>())
                .Select(item => new KeyValuePair<object, string>(FieldReader.Get(item, keyField), FieldReader.Text(item, ForeignKeyValue)));
        }
    }

    public class GridCommandColumns : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }
    }

    /// <summary>A button in a command column: Edit, Delete, Save, Cancel, or a custom one (None) that only raises CommandClicked.</summary>
    public class GridCommandColumn : ComponentBase, IDisposable
    {
        [CascadingParameter] internal GridColumn Column { get; set; }
        [CascadingParameter] internal IGridParent Grid { get; set; }

        [Parameter] public string ID { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public CommandButtonType Type { get; set; }
        [Parameter] public CommandButtonOptions ButtonOption { get; set; }

        protected override void OnInitialized()
        {
            if (Column != null && !Column.Commands.Contains(this))
            {
                Column.Commands.Add(this);
                Grid?.PartChanged();
            }
        }

        public void Dispose()
        {
            Column?.Commands.Remove(this);
        }
    }
}
