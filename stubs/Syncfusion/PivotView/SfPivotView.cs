// Stand-in for the Syncfusion package: SfPivotView, its data grouped by row and column fields with summed values, drawn as a table.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.PivotView
{
    /// <summary>
    /// Field tags register with the pivot through a cascading IPivotOwner, and each change redraws
    /// only the table fragment. The table groups items by the joined text of the row and column
    /// fields and summarizes each value field per cell, with optional grand totals.
    /// </summary>
    public enum SummaryTypes { Sum, Count, Avg, Min, Max }

    /// <summary>What the field tags see of their pivot.</summary>
    public interface IPivotOwner
    {
        void SetData(IEnumerable data, bool rowTotals, bool columnTotals, bool sorting);
        void AddField(string area, PivotViewField field);
        void SetFormat(string name, string format);
        void Redraw();
    }

    public class SfPivotView<TValue> : SfStandInComponent, IPivotOwner
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// ShowFieldList, ShowGroupingBar and ShowToolbar are never read in this stub, while
        /// Syncfusion's pivot shows those panels when they are set.
        /// </summary>
        [Parameter] public bool ShowFieldList { get; set; }
        [Parameter] public bool ShowGroupingBar { get; set; }
        [Parameter] public bool ShowToolbar { get; set; }
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public string Width { get; set; } = "100%";

        private IEnumerable data;
        private bool rowTotals = true, columnTotals = true, sorting = true;
        private readonly Dictionary<string, List<PivotViewField>> fields = new Dictionary<string, List<PivotViewField>>();
        private readonly Dictionary<string, string> formats = new Dictionary<string, string>();
        private RefreshableFragment table;

        public void SetData(IEnumerable source, bool showRowTotals, bool showColumnTotals, bool enableSorting)
        {
            data = source;
            rowTotals = showRowTotals;
            columnTotals = showColumnTotals;
            sorting = enableSorting;
        }

        public void AddField(string area, PivotViewField field)
        {
            if (!fields.TryGetValue(area, out var list)) fields[area] = list = new List<PivotViewField>();
            if (!list.Contains(field)) list.Add(field);
        }

        public void SetFormat(string name, string format) => formats[name ?? string.Empty] = format;

        public void Redraw() => table?.Update();

        public Task LayoutRefreshAsync()
        {
            Redraw();
            return Task.CompletedTask;
        }

        public Task RefreshAsync() => LayoutRefreshAsync();

        private List<PivotViewField> Area(string area) => fields.TryGetValue(area, out var list) ? list.Where(f => !f.Removed).ToList() : new List<PivotViewField>();

        /// <summary>
        /// Several row or column fields make one flat key joined by " | ", so this stub draws no
        /// nested, expandable headers as Syncfusion's pivot does.
        /// </summary>
        private string Key(object item, List<PivotViewField> by) => string.Join(" | ", by.Select(f => FieldReader.Text(item, f.Name)));

        private string Value(IEnumerable<object> items, PivotViewField field)
        {
            var numbers = items.Select(i => FieldReader.ToDouble(FieldReader.Get(i, field.Name))).ToList();
            double result = field.Type switch
            {
                SummaryTypes.Count => numbers.Count,
                SummaryTypes.Avg => numbers.Count == 0 ? 0 : numbers.Average(),
                SummaryTypes.Min => numbers.Count == 0 ? 0 : numbers.Min(),
                SummaryTypes.Max => numbers.Count == 0 ? 0 : numbers.Max(),
                _ => numbers.Sum()
            };
            formats.TryGetValue(field.Name, out var format);
            return FieldReader.Format(result, format ?? "N2");
        }

        private void RenderTable(RenderTreeBuilder b)
        {
            var items = data?.Cast<object>().ToList() ?? new List<object>();
            var rows = Area("rows");
            var columns = Area("columns");
            var values = Area("values");
            var rowKeys = items.Select(i => Key(i, rows)).Distinct().ToList();
            var columnKeys = columns.Count == 0 ? new List<string> { null } : items.Select(i => Key(i, columns)).Distinct().ToList();
            if (sorting)
            {
                rowKeys.Sort(StringComparer.CurrentCulture);
                if (columns.Count > 0) columnKeys.Sort(StringComparer.CurrentCulture);
            }
            b.OpenElement(0, "table");
            b.AddAttribute(1, "class", "e-pivotview e-grid e-table");
            b.AddAttribute(2, "style", "border-collapse:collapse;width:100%;");
            b.OpenElement(3, "thead");
            b.OpenElement(4, "tr");
            b.OpenElement(5, "th");
            b.AddContent(6, string.Join(" / ", rows.Select(r => r.Caption ?? r.Name)));
            b.CloseElement();
            foreach (var ck in columnKeys)
            {
                foreach (var v in values)
                {
                    b.OpenElement(7, "th");
                    b.AddContent(8, ck == null ? v.Caption ?? v.Name : values.Count > 1 ? $"{ck} — {v.Caption ?? v.Name}" : ck);
                    b.CloseElement();
                }
            }
            if (columnTotals && columns.Count > 0)
            {
                foreach (var v in values)
                {
                    b.OpenElement(9, "th");
                    b.AddContent(10, values.Count > 1 ? $"Grand Total — {v.Caption ?? v.Name}" : "Grand Total");
                    b.CloseElement();
                }
            }
            b.CloseElement();
            b.CloseElement();
            b.OpenElement(11, "tbody");
            void Row(string label, List<object> rowItems, bool total)
            {
                b.OpenElement(12, "tr");
                if (total) b.AddAttribute(13, "class", "e-grand-total");
                b.OpenElement(14, "th");
                b.AddAttribute(15, "style", "text-align:start;");
                b.AddContent(16, label);
                b.CloseElement();
                foreach (var ck in columnKeys)
                {
                    var cellItems = ck == null ? rowItems : rowItems.Where(i => Key(i, columns) == ck).ToList();
                    foreach (var v in values)
                    {
                        b.OpenElement(17, "td");
                        b.AddAttribute(18, "style", "text-align:end;");
                        b.AddContent(19, cellItems.Count == 0 ? string.Empty : Value(cellItems, v));
                        b.CloseElement();
                    }
                }
                if (columnTotals && columns.Count > 0)
                {
                    foreach (var v in values)
                    {
                        b.OpenElement(20, "td");
                        b.AddAttribute(21, "style", "text-align:end;font-weight:bold;");
                        b.AddContent(22, Value(rowItems, v));
                        b.CloseElement();
                    }
                }
                b.CloseElement();
            }
            foreach (var rk in rowKeys)
            {
                Row(rk, items.Where(i => Key(i, rows) == rk).ToList(), false);
            }
            if (rowTotals && rows.Count > 0) Row("Grand Total", items, true);
            b.CloseElement();
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-pivotview e-control", $"width:{Width};overflow:auto;" + (Height == "auto" ? "" : $"height:{Height};"));
            b.OpenComponent<CascadingValue<IPivotOwner>>(10);
            b.AddAttribute(11, "Value", (IPivotOwner)this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenComponent<RefreshableFragment>(20);
            b.AddAttribute(21, "Content", (RenderFragment)RenderTable);
            b.AddComponentReferenceCapture(22, r => table = (RefreshableFragment)r);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    /// <summary>A tag that passes its child tags through to the pivot.</summary>
    public abstract class PivotTagBase : ComponentBase
    {
        [CascadingParameter] protected IPivotOwner Pivot { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class PivotViewDataSourceSettings<TValue> : PivotTagBase
    {
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        /// <summary>
        /// ExpandAll is never passed on in this stub, while Syncfusion's pivot uses it to open
        /// every member level.
        /// </summary>
        [Parameter] public bool ExpandAll { get; set; }
        [Parameter] public bool EnableSorting { get; set; } = true;
        [Parameter] public bool ShowRowGrandTotals { get; set; } = true;
        [Parameter] public bool ShowColumnGrandTotals { get; set; } = true;
        [Parameter] public bool ShowGrandTotals { get; set; } = true;

        protected override void OnParametersSet()
        {
            Pivot?.SetData(DataSource, ShowGrandTotals && ShowRowGrandTotals, ShowGrandTotals && ShowColumnGrandTotals, EnableSorting);
            Pivot?.Redraw();
        }
    }

    /// <summary>The area (rows, columns, values) its field tags go into.</summary>
    public abstract class PivotAreaBase : PivotTagBase
    {
        protected abstract string Area { get; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<string>>(0);
            b.AddAttribute(1, "Name", "PivotArea");
            b.AddAttribute(2, "Value", Area);
            b.AddAttribute(3, "IsFixed", true);
            b.AddAttribute(4, "ChildContent", ChildContent);
            b.CloseComponent();
        }
    }

    public class PivotViewColumns : PivotAreaBase { protected override string Area => "columns"; }
    public class PivotViewRows : PivotAreaBase { protected override string Area => "rows"; }
    public class PivotViewValues : PivotAreaBase { protected override string Area => "values"; }
    public class PivotViewFilters : PivotAreaBase { protected override string Area => "filters"; }

    /// <summary>A field of the data placed in an area.</summary>
    public class PivotViewField : PivotTagBase, IDisposable
    {
        [CascadingParameter(Name = "PivotArea")] private string AreaName { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public SummaryTypes Type { get; set; }

        internal bool Removed { get; private set; }

        protected override void OnParametersSet()
        {
            Pivot?.AddField(AreaName ?? "rows", this);
            Pivot?.Redraw();
        }

        public void Dispose()
        {
            Removed = true;
            Pivot?.Redraw();
        }
    }

    public class PivotViewColumn : PivotViewField { }
    public class PivotViewRow : PivotViewField { }
    public class PivotViewValue : PivotViewField { }
    public class PivotViewFilter : PivotViewField { }

    public class PivotViewFormatSettings : PivotTagBase { }

    public class PivotViewFormatSetting : PivotTagBase
    {
        [Parameter] public string Name { get; set; }
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet()
        {
            Pivot?.SetFormat(Name, Format);
            Pivot?.Redraw();
        }
    }

    public class PivotViewGridSettings : PivotTagBase
    {
        /// <summary>
        /// Both sizes are ignored in this stub, while Syncfusion's pivot applies them to its grid
        /// cells.
        /// </summary>
        [Parameter] public double ColumnWidth { get; set; }
        [Parameter] public double RowHeight { get; set; }
    }
}
