// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): how the grid draws itself as plain HTML.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    public partial class SfGrid<TValue>
    {
        private GridColumn filterPopupColumn;
        private string filterPopupOperator;
        private string filterPopupValue;
        private List<object> filterPopupOperators;
        private bool columnChooserOpen;
        private (TValue Record, double X, double Y)? contextMenu;
        private string validationMessage;

        private IEnumerable<GridColumn> OrderedColumns()
        {
            return Parts.Columns.Select((c, i) => (c, i)).OrderBy(p => p.c.Index >= 0 ? p.c.Index : p.i).Select(p => p.c);
        }

        /// <summary>The columns to draw: those registered, or one per public property when none are.</summary>
        private List<GridColumn> ShownColumns()
        {
            if (Parts.Columns.Count == 0)
            {
                return AutoColumns();
            }
            // A column with columns stacked under it only heads them; its children draw the cells.
            return DrawnColumns().Where(c => c.IsShown).ToList();
        }

        /// <summary>As Syncfusion does, a hidden column's header and cells are drawn too, hidden (class e-hide).</summary>
        private List<GridColumn> DrawnColumns() => Parts.Columns.Count == 0 ? AutoColumns() : OrderedColumns().Where(c => !(c.Columns?.Count > 0)).ToList();

        private List<GridColumn> autoColumns;

        private List<GridColumn> AutoColumns()
        {
            autoColumns ??= typeof(TValue).GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
                .Select(p =>
                {
                    var column = new GridColumn();
                    column.SetParametersAsync(ParameterView.FromDictionary(new Dictionary<string, object> { ["Field"] = p.Name }));
                    return column;
                }).ToList();
            return autoColumns;
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(DateOnly) || type == typeof(TimeOnly) || type == typeof(Guid);
        }

        private static bool IsNumeric(Type type)
        {
            return type != null && type != typeof(bool) && type != typeof(char) && (type.IsPrimitive || type == typeof(decimal));
        }

        private static string Css(string size)
        {
            if (string.IsNullOrWhiteSpace(size) || size == "auto")
            {
                return null;
            }
            return size.All(ch => char.IsDigit(ch) || ch == '.') ? size + "px" : size;
        }

        private static string AlignOf(TextAlign align) => align switch
        {
            TextAlign.Right => "right",
            TextAlign.Center => "center",
            _ => null
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<SfGrid<TValue>>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(0, ChildContent);
                content.AddContent(1, (RenderFragment)RenderGrid);
            }));
            builder.CloseComponent();
        }

        private void RenderGrid(RenderTreeBuilder b)
        {
            var classes = "e-grid" + (EnableAltRow ? " e-altrow-enabled" : string.Empty) + (AllowTextWrap ? " e-wrap" : string.Empty)
                + (EnableHover ? " e-gridhover" : string.Empty) + (GridLines == GridLine.Both ? " e-gridlines-both" : string.Empty);
            b.OpenElement(0, "div");
            if (HtmlAttributes != null)
            {
                b.AddMultipleAttributes(1, HtmlAttributes.Where(a => a.Key != "class"));
                if (HtmlAttributes.TryGetValue("class", out var extra))
                {
                    classes += " " + extra;
                }
            }
            b.AddAttribute(2, "id", GridId);
            b.AddAttribute(3, "class", classes);
            if (EnableRtl)
            {
                b.AddAttribute(4, "dir", "rtl");
            }
            var width = Css(Width);
            if (width != null)
            {
                b.AddAttribute(5, "style", "width:" + width);
            }
            b.AddContent(6, RenderToolbar);
            b.OpenElement(7, "div");
            b.AddAttribute(8, "class", "e-gridcontent");
            var height = Css(Height);
            if (height != null && height != "100%")
            {
                b.AddAttribute(9, "style", "max-height:" + height + ";overflow:auto");
            }
            b.OpenElement(10, "table");
            b.AddAttribute(11, "class", "e-table");
            b.AddAttribute(12, "role", "grid");
            b.AddContent(13, RenderHeader);
            b.AddContent(14, RenderBody);
            b.AddContent(15, RenderAggregates);
            b.CloseElement();
            b.CloseElement();
            if (AllowPaging)
            {
                b.AddContent(16, RenderPager);
            }
            if (editing != null && EditSettings.Mode == EditMode.Dialog)
            {
                b.AddContent(17, RenderEditDialog);
            }
            if (deleteConfirm != null)
            {
                b.AddContent(18, RenderDeleteConfirm);
            }
            if (filterPopupColumn != null)
            {
                b.AddContent(19, RenderFilterPopup);
            }
            if (columnChooserOpen)
            {
                b.AddContent(20, RenderColumnChooser);
            }
            if (contextMenu != null)
            {
                b.AddContent(21, RenderContextMenu);
            }
            b.CloseElement();
        }

        // ---------------------------------------------------------------- toolbar

        private static readonly string[] BuiltInItems = { "Add", "Edit", "Delete", "Update", "Cancel", "Search", "Print", "ExcelExport", "PdfExport", "CsvExport", "ColumnChooser", "ExpandAll", "CollapseAll" };

        private List<ItemModel> ToolbarItems()
        {
            var items = new List<ItemModel>();
            if (Toolbar is string single)
            {
                items.Add(BuiltIn(single));
            }
            else if (Toolbar is System.Collections.IEnumerable list)
            {
                foreach (var entry in list)
                {
                    if (entry is ItemModel model)
                    {
                        items.Add(model);
                    }
                    else if (entry is string name)
                    {
                        items.Add(BuiltIn(name));
                    }
                    else if (entry != null)
                    {
                        items.Add(new ItemModel
                        {
                            Id = FieldReader.Text(entry, "Id"),
                            Text = FieldReader.Text(entry, "Text"),
                            TooltipText = FieldReader.Text(entry, "TooltipText"),
                            PrefixIcon = FieldReader.Text(entry, "PrefixIcon")
                        });
                    }
                }
            }
            return items;
        }

        private ItemModel BuiltIn(string name)
        {
            var known = BuiltInItems.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (known == null)
            {
                return new ItemModel { Id = name, Text = name };
            }
            var text = known switch
            {
                "ExcelExport" => Text("Grid_Excelexport", "Excel Export"),
                "PdfExport" => Text("Grid_Pdfexport", "PDF Export"),
                "CsvExport" => Text("Grid_Csvexport", "CSV Export"),
                "ColumnChooser" => Text("Grid_Columnchooser", "Columns"),
                "ExpandAll" => "Expand All",
                "CollapseAll" => "Collapse All",
                _ => Text("Grid_" + known, known)
            };
            return new ItemModel { Id = GridId + "_" + known.ToLowerInvariant(), Text = text, TooltipText = text, PrefixIcon = "e-" + known.ToLowerInvariant() };
        }

        private string BuiltInName(ItemModel item)
        {
            if (item?.Id == null || !item.Id.StartsWith(GridId + "_", StringComparison.Ordinal))
            {
                return null;
            }
            var name = item.Id.Substring(GridId.Length + 1);
            return BuiltInItems.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private bool ItemEnabled(string name)
        {
            var settings = EditSettings;
            bool batch = settings.Mode == EditMode.Batch;
            return name switch
            {
                "Add" => settings.AllowAdding && (batch || editing == null),
                "Edit" => settings.AllowEditing && !batch && editing == null,
                "Delete" => settings.AllowDeleting && (batch || editing == null),
                "Update" => batch ? HasBatchChanges || batchCell != null : editing != null,
                "Cancel" => batch ? HasBatchChanges || batchCell != null : editing != null,
                _ => true
            };
        }

        private void RenderToolbar(RenderTreeBuilder b)
        {
            var template = Parts.Templates?.ToolbarTemplate;
            var items = ToolbarItems();
            if (template == null && items.Count == 0)
            {
                return;
            }
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-toolbar e-grid-toolbar");
            b.AddAttribute(2, "role", "toolbar");
            if (template != null)
            {
                b.AddContent(3, template(this));
            }
            foreach (var item in items.Where(i => i.Visible))
            {
                var name = BuiltInName(item);
                b.OpenRegion(4);
                if (name == "Search")
                {
                    b.OpenElement(0, "input");
                    b.AddAttribute(1, "type", "search");
                    b.AddAttribute(2, "class", "e-input e-search");
                    b.AddAttribute(3, "id", item.Id);
                    b.AddAttribute(4, "placeholder", Text("Grid_Search", "Search"));
                    b.AddAttribute(5, "value", searchText);
                    b.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SearchAsync(Convert.ToString(e.Value))));
                    b.CloseElement();
                }
                else
                {
                    b.OpenElement(0, "button");
                    b.AddAttribute(1, "type", "button");
                    b.AddAttribute(2, "id", item.Id);
                    b.AddAttribute(3, "class", "e-btn e-tbar-btn" + (item.Align == Navigations.ItemAlign.Right ? " e-align-right" : string.Empty));
                    b.AddAttribute(4, "title", item.TooltipText ?? item.Text);
                    b.AddAttribute(5, "disabled", item.Disabled || (name != null && !ItemEnabled(name)));
                    b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToolbarClickAsync(item)));
                    if (!string.IsNullOrEmpty(item.PrefixIcon))
                    {
                        b.OpenElement(7, "span");
                        b.AddAttribute(8, "class", "e-btn-icon e-icons " + item.PrefixIcon);
                        b.CloseElement();
                    }
                    b.OpenElement(9, "span");
                    b.AddAttribute(10, "class", "e-tbar-btn-text");
                    b.AddContent(11, item.Text);
                    b.CloseElement();
                    b.CloseElement();
                }
                b.CloseRegion();
            }
            b.CloseElement();
        }

        private async Task ToolbarClickAsync(ItemModel item)
        {
            var args = new Navigations.ClickEventArgs { Item = item };
            if (Events?.OnToolbarClick.HasDelegate == true)
            {
                await Events.OnToolbarClick.InvokeAsync(args);
            }
            if (args.Cancel)
            {
                return;
            }
            switch (BuiltInName(item))
            {
                case "Add":
                    await AddRecordAsync();
                    break;
                case "Edit":
                    await StartEditAsync();
                    break;
                case "Delete":
                    await DeleteRecordAsync();
                    break;
                case "Update":
                    await EndEditAsync();
                    break;
                case "Cancel":
                    await CloseEditAsync();
                    break;
                case "ExcelExport":
                    await ExportToExcelAsync();
                    break;
                case "CsvExport":
                    await ExportToCsvAsync();
                    break;
                case "PdfExport":
                    await ExportToPdfAsync();
                    break;
                case "Print":
                    await PrintAsync();
                    break;
                case "ColumnChooser":
                    columnChooserOpen = !columnChooserOpen;
                    break;
                case "ExpandAll":
                    await ExpandAllDetailRowAsync();
                    break;
                case "CollapseAll":
                    await CollapseAllDetailRowAsync();
                    break;
            }
        }

        // ---------------------------------------------------------------- header

        private bool HasCheckBoxColumn(List<GridColumn> columns) => columns.Any(c => c.IsCheckBox);

        private bool HasDetail => Parts.Templates?.DetailTemplate != null;

        private void RenderHeader(RenderTreeBuilder b)
        {
            var columns = DrawnColumns();
            b.OpenElement(0, "thead");
            b.OpenElement(1, "tr");
            b.AddAttribute(2, "class", "e-columnheader");
            if (HasDetail)
            {
                b.OpenElement(3, "th");
                b.AddAttribute(4, "class", "e-detailheadercell");
                b.CloseElement();
            }
            foreach (var column in columns)
            {
                b.OpenRegion(5);
                RenderHeaderCell(b, column, columns);
                b.CloseRegion();
            }
            b.CloseElement();
            if (AllowFiltering && FilterSettings.Type == FilterType.FilterBar)
            {
                b.OpenElement(6, "tr");
                b.AddAttribute(7, "class", "e-filterbar");
                if (HasDetail)
                {
                    b.OpenElement(8, "th");
                    b.CloseElement();
                }
                foreach (var column in columns.Where(c => c.IsShown))
                {
                    b.OpenRegion(9);
                    RenderFilterBarCell(b, column);
                    b.CloseRegion();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderHeaderCell(RenderTreeBuilder b, GridColumn column, List<GridColumn> columns)
        {
            b.OpenElement(0, "th");
            b.AddAttribute(1, "class", "e-headercell" + (column.IsCheckBox ? " e-checkboxcell" : string.Empty) + (column.IsShown ? string.Empty : " e-hide"));
            b.AddAttribute(2, "scope", "col");
            var style = string.Join(";", new[]
            {
                column.IsShown ? null : "display:none",
                Css(column.Width) is string w ? "width:" + w : null,
                Css(column.MinWidth) is string min ? "min-width:" + min : null,
                Css(column.MaxWidth) is string max ? "max-width:" + max : null,
                AlignOf(column.HeaderTextAlign ?? column.TextAlign) is string a ? "text-align:" + a : null
            }.Where(s => s != null));
            if (style.Length > 0)
            {
                b.AddAttribute(3, "style", style);
            }
            if (column.IsCheckBox)
            {
                var records = DisplayRecords();
                b.OpenElement(4, "input");
                b.AddAttribute(5, "type", "checkbox");
                b.AddAttribute(6, "class", "e-checkselectall");
                b.AddAttribute(7, "checked", records.Count > 0 && records.All(r => IsSelected(r)));
                b.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SelectAllAsync(e.Value is bool on && on)));
                b.CloseElement();
                b.CloseElement();
                return;
            }
            bool sortable = AllowSorting && column.AllowSorting && !string.IsNullOrEmpty(column.Field);
            if (sortable)
            {
                b.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => SortByColumnAsync(column.Field, e.CtrlKey && AllowMultiSorting)));
                b.AddAttribute(10, "aria-sort", SortState(column.Field) ?? "none");
            }
            if (column.HeaderTemplate != null)
            {
                b.AddContent(11, column.HeaderTemplate(column));
            }
            else
            {
                b.OpenElement(12, "span");
                b.AddAttribute(13, "class", "e-headertext");
                b.AddContent(14, column.Title);
                b.CloseElement();
            }
            var state = SortState(column.Field);
            if (state != null)
            {
                b.OpenElement(15, "span");
                b.AddAttribute(16, "class", "e-sortfilterdiv e-icons " + (state == "ascending" ? "e-ascending" : "e-descending"));
                b.AddContent(17, state == "ascending" ? " \u25B2" : " \u25BC");
                b.CloseElement();
            }
            if (AllowFiltering && column.AllowFiltering && FilterSettings.Type != FilterType.FilterBar && !string.IsNullOrEmpty(column.Field))
            {
                bool active = FilterSettings.Columns?.Any(f => f.Field == column.Field) == true;
                b.OpenElement(18, "button");
                b.AddAttribute(19, "type", "button");
                b.AddAttribute(20, "class", "e-filtermenudiv e-icons" + (active ? " e-filtered" : string.Empty));
                b.AddAttribute(21, "title", Text("Grid_FilterMenu", "Filter"));
                b.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenFilterPopupAsync(column)));
                b.AddEventStopPropagationAttribute(23, "onclick", true);
                b.AddContent(24, active ? "\u25C9" : "\u25BD");
                b.CloseElement();
            }
            b.CloseElement();
        }

        private string SortState(string field)
        {
            return sorts.FirstOrDefault(s => s.Name == field)?.Direction;
        }

        private void RenderFilterBarCell(RenderTreeBuilder b, GridColumn column)
        {
            b.OpenElement(0, "th");
            b.AddAttribute(1, "class", "e-filterbarcell");
            if (column.AllowFiltering && !string.IsNullOrEmpty(column.Field) && !column.IsCheckBox && column.Commands.Count == 0)
            {
                if (column.FilterTemplate != null)
                {
                    b.AddContent(2, column.FilterTemplate(column));
                }
                else
                {
                    var current = FilterSettings.Columns?.FirstOrDefault(f => f.Field == column.Field)?.Value;
                    b.OpenElement(3, "input");
                    b.AddAttribute(4, "class", "e-input");
                    b.AddAttribute(5, "aria-label", column.Title);
                    b.AddAttribute(6, "value", FieldReader.Format(current));
                    var eventName = FilterSettings.Mode == FilterBarMode.Immediate ? "oninput" : "onchange";
                    b.AddAttribute(7, eventName, EventCallback.Factory.Create<ChangeEventArgs>(this, e => FilterBarChangedAsync(column, Convert.ToString(e.Value))));
                    b.CloseElement();
                }
            }
            b.CloseElement();
        }

        private Task FilterBarChangedAsync(GridColumn column, string text)
        {
            var op = column.FilterSettings?.Operator is Operator own && own != Operator.None ? own
                : FilterSettings.Operators is Operator general ? general
                : IsTextColumn(column) ? Operator.StartsWith : Operator.Equal;
            return FilterByColumnAsync(column.Field, op.ToName(), string.IsNullOrEmpty(text) ? null : ParseFilterValue(column, text));
        }

        private Type FieldType(string field)
        {
            var type = typeof(TValue);
            foreach (var part in (field ?? string.Empty).Split('.'))
            {
                var property = type?.GetProperty(part);
                if (property == null)
                {
                    return null;
                }
                type = property.PropertyType;
            }
            return type;
        }

        private bool IsTextColumn(GridColumn column)
        {
            var type = FieldType(column.Field);
            return type == null || type == typeof(string);
        }

        private object ParseFilterValue(GridColumn column, string text)
        {
            var type = FieldType(column.Field);
            if (type == null || type == typeof(string))
            {
                return text;
            }
            return FieldReader.ConvertTo(text, type) ?? text;
        }

        // ---------------------------------------------------------------- body

        private void RenderBody(RenderTreeBuilder b)
        {
            var columns = DrawnColumns();
            var records = DisplayRecords();
            int span = columns.Count(c => c.IsShown) + (HasDetail ? 1 : 0);
            b.OpenElement(0, "tbody");
            bool normalAdd = editing != null && editing.IsAdd && EditSettings.Mode == EditMode.Normal;
            if (normalAdd && EditSettings.NewRowPosition == NewRowPosition.Top)
            {
                b.OpenRegion(1);
                RenderEditRow(b, columns.Where(c => c.IsShown).ToList(), editing.Record);
                b.CloseRegion();
            }
            if (records.Count == 0 && !normalAdd)
            {
                b.OpenElement(2, "tr");
                b.AddAttribute(3, "class", "e-emptyrow");
                b.OpenElement(4, "td");
                b.AddAttribute(5, "colspan", Math.Max(1, span));
                if (Parts.Templates?.EmptyRecordTemplate != null)
                {
                    b.AddContent(6, Parts.Templates.EmptyRecordTemplate);
                }
                else
                {
                    b.AddContent(7, loaded ? Text("Grid_EmptyRecord", "No records to display") : string.Empty);
                }
                b.CloseElement();
                b.CloseElement();
            }
            var groups = Parts.GroupSettings?.Columns?.Where(f => !string.IsNullOrEmpty(f)).ToArray();
            string lastGroup = null;
            for (int i = 0; i < records.Count; i++)
            {
                var record = records[i];
                if (AllowGrouping && groups != null && groups.Length > 0)
                {
                    var key = string.Join(" / ", groups.Select(g => FieldReader.Text(record, g)));
                    if (key != lastGroup)
                    {
                        lastGroup = key;
                        b.OpenRegion(8);
                        RenderGroupCaption(b, groups, record, key, records, span);
                        b.CloseRegion();
                    }
                }
                b.OpenRegion(9);
                if (editing != null && !editing.IsAdd && EditSettings.Mode == EditMode.Normal && ReferenceEquals(editing.Original, record))
                {
                    RenderEditRow(b, columns.Where(c => c.IsShown).ToList(), editing.Record);
                }
                else
                {
                    RenderRow(b, columns, record, i);
                }
                b.CloseRegion();
            }
            if (normalAdd && EditSettings.NewRowPosition == NewRowPosition.Bottom)
            {
                b.OpenRegion(10);
                RenderEditRow(b, columns.Where(c => c.IsShown).ToList(), editing.Record);
                b.CloseRegion();
            }
            b.CloseElement();
        }

        private void RenderGroupCaption(RenderTreeBuilder b, string[] groups, TValue record, string key, List<TValue> records, int span)
        {
            int count = records.Count(r => string.Join(" / ", groups.Select(g => FieldReader.Text(r, g))) == key);
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", "e-groupcaptionrow");
            b.OpenElement(2, "td");
            b.AddAttribute(3, "colspan", span);
            b.AddAttribute(4, "class", "e-groupcaption");
            var template = Parts.GroupSettings?.CaptionTemplate;
            if (template != null)
            {
                b.AddContent(5, template(new CaptionTemplateContext { Field = groups[0], HeaderText = ColumnTitle(groups[0]), Key = FieldReader.Get(record, groups[0])?.ToString(), Count = count }));
            }
            else
            {
                var title = string.Join(" / ", groups.Select(g => ColumnTitle(g)));
                b.AddContent(6, title + ": " + key + " - " + count + " " + (count == 1 ? Text("Grid_Item", "item") : Text("Grid_Items", "items")));
            }
            var groupRecords = records.Where(r => string.Join(" / ", groups.Select(g => FieldReader.Text(r, g))) == key).ToList();
            foreach (var summary in Parts.Aggregates.SelectMany(a => a.Columns).Where(a => a.GroupCaptionTemplate != null))
            {
                var context = Summarize(summary, groupRecords);
                context.Key = FieldReader.Get(record, groups[0])?.ToString();
                b.OpenRegion(7);
                b.OpenElement(0, "span");
                b.AddAttribute(1, "class", "e-groupcaption-summary");
                b.AddContent(2, summary.GroupCaptionTemplate(context));
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.CloseElement();
        }

        private string ColumnTitle(string field) => Parts.Columns.FirstOrDefault(c => c.Field == field)?.Title ?? field;

        private void RenderRow(RenderTreeBuilder b, List<GridColumn> columns, TValue record, int index)
        {
            var state = StateOf(record);
            bool selected = IsSelected(record);
            var classes = new List<string> { "e-row" };
            if (EnableAltRow && index % 2 == 1)
            {
                classes.Add("e-altrow");
            }
            if (selected)
            {
                classes.Add("e-active");
            }
            if (batchAdded.Contains(record))
            {
                classes.Add("e-insertedrow");
            }
            else if (batchClones.Values.Contains(record))
            {
                classes.Add("e-updatedrow");
            }
            classes.AddRange(state.Classes);
            b.OpenElement(0, "tr");
            b.SetKey(record);
            b.AddAttribute(1, "class", string.Join(" ", classes));
            b.AddAttribute(2, "aria-selected", selected ? "true" : "false");
            b.AddAttribute(3, "data-rowindex", index);
            var styles = new List<string>(state.Styles);
            if (RowHeight > 0)
            {
                styles.Add("height:" + RowHeight.ToString(CultureInfo.InvariantCulture) + "px");
            }
            if (styles.Count > 0)
            {
                b.AddAttribute(4, "style", string.Join(";", styles));
            }
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => RowClickAsync(record, index, e)));
            b.AddAttribute(6, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RowDoubleClickAsync(record, index)));
            if (ContextMenuItems != null)
            {
                b.AddAttribute(7, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, e => OpenContextMenuAsync(record, e)));
                b.AddEventPreventDefaultAttribute(8, "oncontextmenu", true);
            }
            if (HasDetail)
            {
                b.OpenElement(9, "td");
                b.AddAttribute(10, "class", "e-detailrowcollapse");
                b.OpenElement(11, "button");
                b.AddAttribute(12, "type", "button");
                b.AddAttribute(13, "class", "e-icons e-detailicon");
                b.AddAttribute(14, "aria-expanded", state.Expanded ? "true" : "false");
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { state.Expanded = !state.Expanded; }));
                b.AddEventStopPropagationAttribute(16, "onclick", true);
                b.AddContent(17, state.Expanded ? "\u25BE" : "\u25B8");
                b.CloseElement();
                b.CloseElement();
            }
            if (Parts.Templates?.RowTemplate != null)
            {
                b.AddContent(18, Parts.Templates.RowTemplate(record));
            }
            else
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    b.OpenRegion(19);
                    RenderCell(b, columns[c], record, index, c);
                    b.CloseRegion();
                }
            }
            b.CloseElement();
            if (HasDetail && state.Expanded)
            {
                b.OpenElement(20, "tr");
                b.AddAttribute(21, "class", "e-detailrow");
                b.OpenElement(22, "td");
                b.AddAttribute(23, "colspan", columns.Count(c => c.IsShown) + 1);
                b.AddContent(24, Parts.Templates.DetailTemplate(record));
                b.CloseElement();
                b.CloseElement();
            }
        }

        private static readonly System.Reflection.FieldInfo CallbackDelegate = typeof(EventCallback<QueryCellInfoEventArgs<TValue>>)
            .GetField("Delegate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        private void RenderCell(RenderTreeBuilder b, GridColumn column, TValue record, int rowIndex, int cellIndex)
        {
            bool cellEditing = batchCell != null && ReferenceEquals(batchCell.Record, record) && batchCell.Field == column.Field;
            var cell = new CellDOM();
            var cellHandler = Events?.QueryCellInfo;
            if (cellHandler?.HasDelegate == true && !cellEditing)
            {
                // Called while the grid draws: the handler styles the cell, without drawing its page (and so
                // this grid) again.
                _ = new EventCallback<QueryCellInfoEventArgs<TValue>>(null, (MulticastDelegate)CallbackDelegate.GetValue(cellHandler.Value))
                    .InvokeAsync(new QueryCellInfoEventArgs<TValue> { Data = record, Column = column, Cell = cell });
            }
            b.OpenElement(0, "td");
            if (column.CustomAttributes != null)
            {
                b.AddMultipleAttributes(1, column.CustomAttributes.Where(a => a.Key != "class"));
            }
            var classes = "e-rowcell" + (cellEditing ? " e-editedbatchcell" : string.Empty)
                + (selectedCell != null && selectedCell.Value.Row == rowIndex && selectedCell.Value.Cell == cellIndex ? " e-cellselectionbackground" : string.Empty)
                + (column.CustomAttributes != null && column.CustomAttributes.TryGetValue("class", out var extra) ? " " + extra : string.Empty)
                + (cell.Classes.Count > 0 ? " " + string.Join(" ", cell.Classes) : string.Empty) + (column.IsShown ? string.Empty : " e-hide");
            b.AddAttribute(2, "class", classes);
            var styles = new List<string>(cell.Styles);
            if (!column.IsShown)
            {
                styles.Add("display:none");
            }
            if (AlignOf(column.TextAlign) is string align)
            {
                styles.Add("text-align:" + align);
            }
            if (ClipMode != ClipMode.Clip && !AllowTextWrap)
            {
                styles.Add("overflow:hidden;text-overflow:ellipsis;white-space:nowrap");
            }
            if (styles.Count > 0)
            {
                b.AddAttribute(3, "style", string.Join(";", styles));
            }
            if (ClipMode == ClipMode.EllipsisWithTooltip && column.Template == null)
            {
                b.AddAttribute(4, "title", column.DisplayText(record));
            }
            if (EditSettings.Mode == EditMode.Batch || (Parts.SelectionSettings?.Mode ?? SelectionMode.Row) != SelectionMode.Row)
            {
                b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CellClickAsync(record, column, rowIndex, cellIndex)));
            }
            if (!cellEditing)
            {
                b.AddContent(20, CellPrefix(column, record));
            }
            if (cellEditing)
            {
                b.AddAttribute(6, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => BatchCellKeyAsync(e)));
                b.AddContent(7, RenderEditor(column, record, true));
            }
            else if (column.IsCheckBox)
            {
                b.OpenElement(8, "input");
                b.AddAttribute(9, "type", "checkbox");
                b.AddAttribute(10, "class", "e-checkselect");
                b.AddAttribute(11, "checked", IsSelected(record));
                b.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ToggleSelectionAsync(record, rowIndex)));
                b.AddEventStopPropagationAttribute(13, "onclick", true);
                b.CloseElement();
            }
            else if (column.Commands.Count > 0)
            {
                RenderCommands(b, column, record);
            }
            else if (column.Template != null)
            {
                b.AddContent(14, column.Template(record));
            }
            else if (column.DisplayAsCheckBox || column.Type == ColumnType.Boolean)
            {
                var value = FieldReader.Get(record, column.Field);
                b.OpenElement(15, "input");
                b.AddAttribute(16, "type", "checkbox");
                b.AddAttribute(17, "disabled", true);
                b.AddAttribute(18, "checked", value is bool on && on);
                b.CloseElement();
            }
            else
            {
                b.AddContent(19, column.DisplayText(record));
            }
            b.CloseElement();
        }

        /// <summary>Drawn at the start of a cell before its content (a tree grid's indent and expander).</summary>
        private protected virtual RenderFragment CellPrefix(GridColumn column, TValue record) => null;

        private void RenderCommands(RenderTreeBuilder b, GridColumn column, TValue record)
        {
            bool rowEditing = editing != null && ReferenceEquals(editing.IsAdd ? editing.Record : editing.Original, record);
            foreach (var command in column.Commands)
            {
                bool show = command.Type switch
                {
                    CommandButtonType.Edit => !rowEditing && EditSettings.Mode != EditMode.Batch,
                    CommandButtonType.Delete => !rowEditing,
                    CommandButtonType.Save or CommandButtonType.Update or CommandButtonType.Cancel => rowEditing,
                    _ => true
                };
                if (!show)
                {
                    continue;
                }
                var option = command.ButtonOption ?? new CommandButtonOptions();
                var label = option.Content ?? command.Title ?? (command.Type == CommandButtonType.None ? null : Text("Grid_" + (command.Type == CommandButtonType.Update ? "Update" : command.Type.ToString()), command.Type.ToString()));
                b.OpenRegion(0);
                b.OpenElement(0, "button");
                b.AddAttribute(1, "type", "button");
                if (!string.IsNullOrEmpty(command.ID))
                {
                    b.AddAttribute(2, "id", command.ID);
                }
                b.AddAttribute(3, "class", string.Join(" ", new[] { "e-btn e-unboundcelldiv", option.CssClass, command.CssClass, option.IsPrimary ? "e-primary" : null }.Where(c => !string.IsNullOrEmpty(c))));
                b.AddAttribute(4, "title", command.Title ?? label);
                b.AddAttribute(5, "disabled", option.Disabled);
                b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandClickAsync(command, record)));
                b.AddEventStopPropagationAttribute(7, "onclick", true);
                if (!string.IsNullOrEmpty(option.IconCss))
                {
                    b.OpenElement(8, "span");
                    b.AddAttribute(9, "class", "e-btn-icon " + option.IconCss);
                    b.CloseElement();
                }
                if (!string.IsNullOrEmpty(option.Content) || string.IsNullOrEmpty(option.IconCss))
                {
                    b.AddContent(10, label);
                }
                b.CloseElement();
                b.CloseRegion();
            }
        }

        private async Task CommandClickAsync(GridCommandColumn command, TValue record)
        {
            var args = new CommandClickEventArgs<TValue> { RowData = record, CommandColumn = command };
            if (Events?.CommandClicked.HasDelegate == true)
            {
                await Events.CommandClicked.InvokeAsync(args);
            }
            if (args.Cancel)
            {
                return;
            }
            switch (command.Type)
            {
                case CommandButtonType.Edit:
                    await StartEditAsync(record);
                    break;
                case CommandButtonType.Delete:
                    await DeleteRecordsAsync(new List<TValue> { record }, true);
                    break;
                case CommandButtonType.Save:
                case CommandButtonType.Update:
                    await EndEditAsync();
                    break;
                case CommandButtonType.Cancel:
                    await CloseEditAsync();
                    break;
            }
        }

        // ---------------------------------------------------------------- editing UI

        /// <summary>An editor for one field of a record: the column's EditTemplate, or an input that fits the field's type.</summary>
        private RenderFragment RenderEditor(GridColumn column, TValue record, bool focus)
        {
            return b =>
            {
                if (column.EditTemplate != null)
                {
                    b.OpenComponent<CascadingValue<EditContext>>(0);
                    b.AddAttribute(1, "Value", EditContextFor(record));
                    b.AddAttribute(2, "IsFixed", false);
                    b.AddAttribute(3, "ChildContent", column.EditTemplate(record));
                    b.CloseComponent();
                    return;
                }
                if (string.IsNullOrEmpty(column.Field))
                {
                    return;
                }
                bool isNew = editing != null && editing.IsAdd || batchAdded.Contains(record);
                bool readOnly = isNew ? !column.AllowAdding : (!column.AllowEditing || column.IsPrimaryKey);
                var value = FieldReader.Get(record, column.Field);
                if (readOnly)
                {
                    b.AddContent(4, column.DisplayText(record));
                    return;
                }
                var type = FieldType(column.Field) ?? value?.GetType() ?? typeof(string);
                var plain = Nullable.GetUnderlyingType(type) ?? type;
                var choices = column.Choices(LocalRecords().Cast<object>());
                var onChange = EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetField(record, column.Field, type, e.Value));
                if (choices != null || plain.IsEnum)
                {
                    var options = choices?.ToList() ?? Enum.GetValues(plain).Cast<object>().Select(v => new KeyValuePair<object, string>(v, v.ToString())).ToList();
                    b.OpenElement(5, "select");
                    b.AddAttribute(6, "class", "e-input e-field");
                    b.AddAttribute(7, "name", column.Field);
                    b.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                    {
                        var index = int.TryParse(Convert.ToString(e.Value), out var i) ? i : -1;
                        SetField(record, column.Field, type, index >= 0 && index < options.Count ? options[index].Key : null);
                    }));
                    b.OpenElement(9, "option");
                    b.AddAttribute(10, "value", "-1");
                    b.CloseElement();
                    for (int i = 0; i < options.Count; i++)
                    {
                        b.OpenElement(11, "option");
                        b.AddAttribute(12, "value", i.ToString(CultureInfo.InvariantCulture));
                        b.AddAttribute(13, "selected", FieldReader.SameValue(options[i].Key, value));
                        b.AddContent(14, options[i].Value);
                        b.CloseElement();
                    }
                    b.CloseElement();
                    return;
                }
                b.OpenElement(15, "input");
                b.AddAttribute(16, "class", "e-input e-field");
                b.AddAttribute(17, "name", column.Field);
                b.AddAttribute(18, "aria-label", column.Title);
                bool typed = false;
                if (plain == typeof(bool))
                {
                    b.AddAttribute(19, "type", "checkbox");
                    b.AddAttribute(20, "checked", value is bool on && on);
                }
                else if (plain == typeof(DateTime) || plain == typeof(DateOnly) || plain == typeof(DateTimeOffset) || column.EditType == EditType.DatePickerEdit)
                {
                    bool withTime = column.Type == ColumnType.DateTime;
                    b.AddAttribute(21, "type", withTime ? "datetime-local" : "date");
                    b.AddAttribute(22, "value", value switch
                    {
                        DateTime d => d.ToString(withTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        DateOnly d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        DateTimeOffset d => d.ToString(withTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        _ => null
                    });
                }
                else if (IsNumeric(plain) || column.EditType == EditType.NumericEdit)
                {
                    b.AddAttribute(23, "type", "number");
                    b.AddAttribute(24, "step", "any");
                    b.AddAttribute(25, "value", Convert.ToString(value, CultureInfo.InvariantCulture));
                    typed = true;
                }
                else
                {
                    b.AddAttribute(26, "type", "text");
                    b.AddAttribute(27, "value", Convert.ToString(value, CultureInfo.CurrentCulture));
                    typed = true;
                }
                b.AddAttribute(28, "onchange", onChange);
                if (typed)
                {
                    // Typed text is taken at each key too, so a key that saves the row right after typing sees it.
                    b.AddAttribute(29, "oninput", onChange);
                }
                if (focus)
                {
                    b.AddAttribute(30, "autofocus", true);
                }
                b.CloseElement();
            };
        }

        private void SetField(TValue record, string field, Type type, object value)
        {
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            object converted = value;
            if (value is string text)
            {
                if (text.Length == 0 && plain != typeof(string))
                {
                    converted = null;
                }
                else if (plain == typeof(DateOnly) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
                {
                    converted = DateOnly.FromDateTime(day);
                }
                else if (plain == typeof(DateTime) && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    converted = date;
                }
                else if (plain != typeof(string))
                {
                    converted = FieldReader.ConvertTo(text, plain);
                }
            }
            FieldReader.Set(record, field, converted);
            editing?.Context?.NotifyFieldChanged(new FieldIdentifier(record, field));
        }

        private void RenderEditRow(RenderTreeBuilder b, List<GridColumn> columns, TValue record)
        {
            b.OpenComponent<CascadingValue<EditContext>>(0);
            b.AddAttribute(1, "Value", EditContextFor(record));
            b.AddAttribute(2, "IsFixed", false);
            b.AddAttribute(3, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenElement(0, "tr");
                row.AddAttribute(1, "class", "e-editedrow" + (editing?.IsAdd == true ? " e-addedrow" : string.Empty));
                row.AddAttribute(2, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => EditRowKeyAsync(e)));
                if (HasDetail)
                {
                    row.OpenElement(3, "td");
                    row.CloseElement();
                }
                bool first = true;
                foreach (var column in columns)
                {
                    row.OpenRegion(4);
                    row.OpenElement(0, "td");
                    row.AddAttribute(1, "class", "e-rowcell e-editedcell");
                    if (column.Commands.Count > 0)
                    {
                        RenderCommands(row, column, editing == null || editing.IsAdd ? record : editing.Original);
                    }
                    else if (!column.IsCheckBox)
                    {
                        row.AddContent(2, RenderEditor(column, record, first));
                        first = false;
                    }
                    row.CloseElement();
                    row.CloseRegion();
                }
                row.CloseElement();
                if (!string.IsNullOrEmpty(validationMessage))
                {
                    row.OpenElement(5, "tr");
                    row.AddAttribute(6, "class", "e-validation-row");
                    row.OpenElement(7, "td");
                    row.AddAttribute(8, "colspan", columns.Count + (HasDetail ? 1 : 0));
                    row.AddAttribute(9, "class", "e-error validation-message");
                    row.AddContent(10, validationMessage);
                    row.CloseElement();
                    row.CloseElement();
                }
            }));
            b.CloseComponent();
        }

        private async Task EditRowKeyAsync(KeyboardEventArgs e)
        {
            if (e.Key == "Enter")
            {
                await EndEditAsync();
            }
            else if (e.Key == "Escape")
            {
                await CloseEditAsync();
            }
        }

        private void RenderEditDialog(RenderTreeBuilder b)
        {
            var settings = EditSettings;
            var record = editing.Record;
            var dialog = settings.Dialog;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-dlg-overlay");
            b.AddAttribute(2, "style", "position:fixed;inset:0;background:rgba(0,0,0,.3);z-index:1000");
            b.CloseElement();
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "e-dialog e-edit-dialog");
            b.AddAttribute(5, "role", "dialog");
            b.AddAttribute(6, "aria-modal", "true");
            var style = "position:fixed;top:10%;left:50%;transform:translateX(-50%);z-index:1001;background:#fff;padding:1rem;max-height:80vh;overflow:auto;"
                + "width:" + (Css(dialog?.Width) ?? "500px")
                + (Css(dialog?.Height) is string h ? ";height:" + h : string.Empty)
                + (Css(dialog?.MinHeight) is string mh ? ";min-height:" + mh : string.Empty);
            b.AddAttribute(7, "style", style);
            b.AddAttribute(8, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => e.Key == "Escape" ? CloseEditAsync() : Task.CompletedTask));
            b.OpenElement(9, "div");
            b.AddAttribute(10, "class", "e-dlg-header-content");
            if (settings.HeaderTemplate != null)
            {
                b.AddContent(11, settings.HeaderTemplate(record));
            }
            else
            {
                b.OpenElement(12, "div");
                b.AddAttribute(13, "class", "e-dlg-header");
                b.AddContent(14, editing.IsAdd ? Text("Grid_AddFormTitle", "Add New Record") : Text("Grid_EditFormTitle", "Details of") + " " + KeyText(editing.Original));
                b.CloseElement();
            }
            b.OpenElement(15, "button");
            b.AddAttribute(16, "type", "button");
            b.AddAttribute(17, "class", "e-dlg-closeicon-btn");
            b.AddAttribute(18, "aria-label", Text("Grid_Cancel", "Close"));
            b.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseEditAsync()));
            b.AddContent(20, "\u00D7");
            b.CloseElement();
            b.CloseElement();
            b.OpenComponent<CascadingValue<EditContext>>(21);
            b.AddAttribute(22, "Value", EditContextFor(record));
            b.AddAttribute(23, "IsFixed", false);
            b.AddAttribute(24, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenElement(0, "div");
                body.AddAttribute(1, "class", "e-dlg-content");
                if (settings.Template != null)
                {
                    body.AddContent(2, settings.Template(record));
                }
                else
                {
                    foreach (var column in ShownColumns().Where(c => c.Commands.Count == 0 && !c.IsCheckBox && (c.EditTemplate != null || !string.IsNullOrEmpty(c.Field))))
                    {
                        body.OpenRegion(3);
                        body.OpenElement(0, "div");
                        body.AddAttribute(1, "class", "e-float-input e-control-wrapper");
                        body.OpenElement(2, "label");
                        body.AddContent(3, column.Title);
                        body.CloseElement();
                        body.AddContent(4, RenderEditor(column, record, false));
                        body.CloseElement();
                        body.CloseRegion();
                    }
                }
                if (!string.IsNullOrEmpty(validationMessage))
                {
                    body.OpenElement(4, "div");
                    body.AddAttribute(5, "class", "e-error validation-message");
                    body.AddContent(6, validationMessage);
                    body.CloseElement();
                }
                body.CloseElement();
            }));
            b.CloseComponent();
            b.OpenElement(25, "div");
            b.AddAttribute(26, "class", "e-footer-content");
            if (settings.FooterTemplate != null)
            {
                b.AddContent(27, settings.FooterTemplate(record));
            }
            else
            {
                b.OpenElement(28, "button");
                b.AddAttribute(29, "type", "button");
                b.AddAttribute(30, "class", "e-btn e-primary");
                b.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EndEditAsync()));
                b.AddContent(32, Text("Grid_SaveButton", "Save"));
                b.CloseElement();
                b.OpenElement(33, "button");
                b.AddAttribute(34, "type", "button");
                b.AddAttribute(35, "class", "e-btn");
                b.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseEditAsync()));
                b.AddContent(37, Text("Grid_CancelButton", "Cancel"));
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        private string KeyText(TValue record)
        {
            var key = PrimaryKeyField;
            return key == null || record == null ? string.Empty : FieldReader.Text(record, key);
        }

        private void RenderDeleteConfirm(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-dialog e-confirm-dialog");
            b.AddAttribute(2, "role", "alertdialog");
            b.AddAttribute(3, "style", "position:fixed;top:20%;left:50%;transform:translateX(-50%);z-index:1001;background:#fff;padding:1rem;border:1px solid #ccc");
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-dlg-content");
            b.AddContent(6, Text("Grid_ConfirmDelete", "Are you sure you want to delete the record?"));
            b.CloseElement();
            b.OpenElement(7, "button");
            b.AddAttribute(8, "type", "button");
            b.AddAttribute(9, "class", "e-btn e-primary");
            b.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var records = deleteConfirm;
                deleteConfirm = null;
                await DeleteRecordsAsync(records, false);
            }));
            b.AddContent(11, Text("Grid_OKButton", "OK"));
            b.CloseElement();
            b.OpenElement(12, "button");
            b.AddAttribute(13, "type", "button");
            b.AddAttribute(14, "class", "e-btn");
            b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { deleteConfirm = null; }));
            b.AddContent(16, Text("Grid_CancelButton", "Cancel"));
            b.CloseElement();
            b.CloseElement();
        }

        // ---------------------------------------------------------------- filter menu, column chooser, context menu

        private static readonly (Operator Op, string Key, string Fallback)[] MenuOperators =
        {
            (Operator.Equal, "Grid_Equal", "Equal"),
            (Operator.NotEqual, "Grid_NotEqual", "Not Equal"),
            (Operator.Contains, "Grid_Contains", "Contains"),
            (Operator.StartsWith, "Grid_StartsWith", "Starts With"),
            (Operator.EndsWith, "Grid_EndsWith", "Ends With"),
            (Operator.GreaterThan, "Grid_GreaterThan", "Greater Than"),
            (Operator.GreaterThanOrEqual, "Grid_GreaterThanOrEqual", "Greater Than Or Equal"),
            (Operator.LessThan, "Grid_LessThan", "Less Than"),
            (Operator.LessThanOrEqual, "Grid_LessThanOrEqual", "Less Than Or Equal")
        };

        private async Task OpenFilterPopupAsync(GridColumn column)
        {
            if (filterPopupColumn == column)
            {
                filterPopupColumn = null;
                return;
            }
            var args = new ActionEventArgs<TValue> { RequestType = Action.FilterBeforeOpen, ColumnName = column.Field, CurrentFilteringColumn = column.Field };
            if (!await BeginAsync(args))
            {
                return;
            }
            var current = FilterSettings.Columns?.FirstOrDefault(f => f.Field == column.Field);
            filterPopupOperators = args.FilterOperators;
            filterPopupOperator = current?.Operator.ToName() ?? FirstOperator(column);
            filterPopupValue = FieldReader.Format(current?.Value);
            filterPopupColumn = column;
        }

        private string FirstOperator(GridColumn column)
        {
            if (filterPopupOperators != null && filterPopupOperators.Count > 0)
            {
                return FieldReader.Text(filterPopupOperators[0], "Value");
            }
            return (column.FilterSettings?.Operator is Operator own && own != Operator.None ? own : IsTextColumn(column) ? Operator.StartsWith : Operator.Equal).ToName();
        }

        private void RenderFilterPopup(RenderTreeBuilder b)
        {
            var column = filterPopupColumn;
            var type = FieldType(column.Field);
            var plain = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-filter-popup e-popup");
            b.AddAttribute(2, "role", "dialog");
            b.AddAttribute(3, "style", "position:absolute;z-index:1001;background:#fff;border:1px solid #ccc;padding:.5rem");
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "e-dlg-header");
            b.AddContent(6, column.Title);
            b.CloseElement();
            b.OpenElement(7, "select");
            b.AddAttribute(8, "class", "e-input e-filter-operator");
            b.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => filterPopupOperator = Convert.ToString(e.Value)));
            var options = filterPopupOperators != null && filterPopupOperators.Count > 0
                ? filterPopupOperators.Select(o => (Value: FieldReader.Text(o, "Value"), Label: FieldReader.Text(o, "Text"))).ToList()
                : MenuOperators.Where(o => plain == null || plain == typeof(string) || (o.Op != Operator.Contains && o.Op != Operator.StartsWith && o.Op != Operator.EndsWith))
                    .Select(o => (Value: o.Op.ToName(), Label: Text(o.Key, o.Fallback))).ToList();
            foreach (var option in options)
            {
                b.OpenElement(10, "option");
                b.AddAttribute(11, "value", option.Value);
                b.AddAttribute(12, "selected", string.Equals(option.Value, filterPopupOperator, StringComparison.OrdinalIgnoreCase));
                b.AddContent(13, option.Label);
                b.CloseElement();
            }
            b.CloseElement();
            if (column.FilterTemplate != null)
            {
                b.AddContent(14, column.FilterTemplate(column));
            }
            else
            {
                b.OpenElement(15, "input");
                b.AddAttribute(16, "class", "e-input e-filter-value");
                b.AddAttribute(17, "type", plain == typeof(DateTime) || plain == typeof(DateOnly) ? "date" : IsNumeric(plain) ? "number" : "text");
                b.AddAttribute(18, "placeholder", Text("Grid_EnterValue", "Enter the value"));
                b.AddAttribute(19, "value", filterPopupValue);
                b.AddAttribute(20, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => filterPopupValue = Convert.ToString(e.Value)));
                b.CloseElement();
            }
            b.OpenElement(21, "div");
            b.AddAttribute(22, "class", "e-footer-content");
            b.OpenElement(23, "button");
            b.AddAttribute(24, "type", "button");
            b.AddAttribute(25, "class", "e-btn e-primary");
            b.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                filterPopupColumn = null;
                await FilterByColumnAsync(column.Field, filterPopupOperator, string.IsNullOrEmpty(filterPopupValue) ? null : ParseFilterValue(column, filterPopupValue));
            }));
            b.AddContent(27, Text("Grid_FilterButton", "Filter"));
            b.CloseElement();
            b.OpenElement(28, "button");
            b.AddAttribute(29, "type", "button");
            b.AddAttribute(30, "class", "e-btn");
            b.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                filterPopupColumn = null;
                await ClearFilteringAsync(column.Field);
            }));
            b.AddContent(32, Text("Grid_ClearButton", "Clear"));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderColumnChooser(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-ccdlg e-popup");
            b.AddAttribute(2, "role", "dialog");
            b.AddAttribute(3, "style", "position:absolute;z-index:1001;background:#fff;border:1px solid #ccc;padding:.5rem");
            foreach (var column in OrderedColumns().Where(c => c.ShowInColumnChooser && (c.HeaderText != null || c.Field != null)))
            {
                b.OpenRegion(4);
                b.OpenElement(0, "label");
                b.AddAttribute(1, "class", "e-ccheck");
                b.AddAttribute(2, "style", "display:block");
                b.OpenElement(3, "input");
                b.AddAttribute(4, "type", "checkbox");
                b.AddAttribute(5, "checked", column.IsShown);
                b.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { column.ShownByGrid = e.Value is bool on && on; }));
                b.CloseElement();
                b.AddContent(7, " " + column.Title);
                b.CloseElement();
                b.CloseRegion();
            }
            b.OpenElement(5, "button");
            b.AddAttribute(6, "type", "button");
            b.AddAttribute(7, "class", "e-btn e-primary");
            b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { columnChooserOpen = false; }));
            b.AddContent(9, Text("Grid_OKButton", "OK"));
            b.CloseElement();
            b.CloseElement();
        }

        private List<ContextMenuItemModel> MenuItems()
        {
            var items = new List<ContextMenuItemModel>();
            if (ContextMenuItems is System.Collections.IEnumerable list)
            {
                foreach (var entry in list)
                {
                    switch (entry)
                    {
                        case ContextMenuItemModel model:
                            items.Add(model);
                            break;
                        case string name:
                            items.Add(new ContextMenuItemModel { Id = GridId + "_" + name.ToLowerInvariant(), Text = Text("Grid_" + name, name) });
                            break;
                    }
                }
            }
            return items;
        }

        private async Task OpenContextMenuAsync(TValue record, MouseEventArgs e)
        {
            var args = new ContextMenuOpenEventArgs<TValue> { RowInfo = new RowInfo<TValue> { RowData = record, RowIndex = view.IndexOf(record) }, ContextMenu = new ContextMenuModel { Items = MenuItems() } };
            if (Events?.ContextMenuOpen.HasDelegate == true)
            {
                await Events.ContextMenuOpen.InvokeAsync(args);
            }
            if (!args.Cancel)
            {
                contextMenu = (record, e.ClientX, e.ClientY);
            }
        }

        private void RenderContextMenu(RenderTreeBuilder b)
        {
            var (record, x, y) = contextMenu.Value;
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", "e-contextmenu e-menu-parent");
            b.AddAttribute(2, "role", "menu");
            b.AddAttribute(3, "style", FormattableString.Invariant($"position:fixed;left:{x}px;top:{y}px;z-index:1002;background:#fff;border:1px solid #ccc;list-style:none;padding:0;margin:0"));
            foreach (var item in MenuItems())
            {
                b.OpenRegion(4);
                b.OpenElement(0, "li");
                b.AddAttribute(1, "class", "e-menu-item");
                b.AddAttribute(2, "role", "menuitem");
                b.AddAttribute(3, "id", item.Id);
                b.AddAttribute(4, "style", "padding:.25rem .75rem;cursor:pointer");
                b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    contextMenu = null;
                    // Choosing an item only raises ContextMenuItemClicked. In this stub, built-in
                    // items such as Edit or Delete run no action of their own, unlike Syncfusion,
                    // where they run their grid action.
                    if (Events?.ContextMenuItemClicked.HasDelegate == true)
                    {
                        await Events.ContextMenuItemClicked.InvokeAsync(new ContextMenuClickEventArgs<TValue>
                        {
                            Item = item,
                            RowInfo = new RowInfo<TValue> { RowData = record, RowIndex = view.IndexOf(record) }
                        });
                    }
                }));
                b.AddContent(6, item.Text);
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.OpenElement(5, "div");
            b.AddAttribute(6, "style", "position:fixed;inset:0;z-index:1001");
            b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { contextMenu = null; }));
            b.CloseElement();
        }

        // ---------------------------------------------------------------- aggregates and pager

        private void RenderAggregates(RenderTreeBuilder b)
        {
            if (Parts.Aggregates.Count == 0)
            {
                return;
            }
            var columns = ShownColumns();
            var all = AggregateRecords();
            b.OpenElement(0, "tfoot");
            foreach (var aggregate in Parts.Aggregates)
            {
                b.OpenRegion(1);
                b.OpenElement(0, "tr");
                b.AddAttribute(1, "class", "e-summaryrow");
                if (HasDetail)
                {
                    b.OpenElement(2, "td");
                    b.CloseElement();
                }
                foreach (var column in columns)
                {
                    b.OpenRegion(3);
                    b.OpenElement(0, "td");
                    b.AddAttribute(1, "class", "e-summarycell");
                    if (AlignOf(column.TextAlign) is string align)
                    {
                        b.AddAttribute(2, "style", "text-align:" + align);
                    }
                    var summary = aggregate.Columns.FirstOrDefault(a => (a.ColumnName ?? a.Field) == column.Field);
                    if (summary != null)
                    {
                        var context = Summarize(summary, all);
                        if (summary.FooterTemplate != null)
                        {
                            b.AddContent(3, summary.FooterTemplate(context));
                        }
                        else
                        {
                            // Average, Min, Max and the other types also show the sum here, unlike
                            // Syncfusion, which computes each aggregate its type names.
                            b.AddContent(4, summary.Type == AggregateType.Count ? context.Count : summary.Type == AggregateType.Custom ? context.Custom : context.Sum);
                        }
                    }
                    b.CloseElement();
                    b.CloseRegion();
                }
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
        }

        /// <summary>The records the summaries count: all that match the filters (locally), else the current page.</summary>
        private List<TValue> AggregateRecords()
        {
            if (IsRemote)
            {
                return DisplayRecords();
            }
            var records = DataOperations.Execute(LocalRecords().Cast<object>(), BuildRequest(false)).Result.Cast<TValue>().ToList();
            if (EditSettings.Mode == EditMode.Batch)
            {
                records = records.Where(r => !batchDeleted.Contains(r)).Select(r => batchClones.TryGetValue(r, out var clone) ? clone : r).Concat(batchAdded).ToList();
            }
            return records;
        }

        private static AggregateTemplateContext Summarize(GridAggregateColumn summary, List<TValue> records)
        {
            var values = records.Select(r => FieldReader.Get(r, summary.Field)).ToList();
            decimal sum = 0;
            foreach (var value in values.Where(v => v != null && (FieldReader.IsNumber(v) || v is string)))
            {
                if (FieldReader.IsNumber(value))
                {
                    sum += Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                }
                else if (decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.CurrentCulture, out var parsed))
                {
                    sum += parsed;
                }
            }
            var context = new AggregateTemplateContext(summary.Field)
            {
                Count = values.Count(v => v != null).ToString(CultureInfo.CurrentCulture),
                Sum = string.IsNullOrEmpty(summary.Format) ? sum.ToString(CultureInfo.CurrentCulture) : FieldReader.Format(sum, summary.Format)
            };
            // The stub never calls the column's CustomAggregate function, and Custom only copies
            // the sum, unlike Syncfusion, which computes the Custom value through that function.
            context.Custom = context.Sum;
            return context;
        }

        private void RenderPager(RenderTreeBuilder b)
        {
            int pages = PageCount;
            int shown = Math.Max(1, PageSettings.PageCount);
            int first = Math.Max(1, Math.Min(currentPage - (shown - 1) / 2, pages - shown + 1));
            int last = Math.Min(pages, first + shown - 1);
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-gridpager e-pager");
            b.AddAttribute(2, "role", "navigation");
            PagerButton(b, 3, "e-first", Text("Pager_FirstPageTooltip", "Go to first page"), "\u00AB", 1, currentPage > 1);
            PagerButton(b, 4, "e-prev", Text("Pager_PreviousPageTooltip", "Go to previous page"), "\u2039", currentPage - 1, currentPage > 1);
            for (int page = first; page <= last; page++)
            {
                b.OpenRegion(5);
                int target = page;
                b.OpenElement(0, "button");
                b.AddAttribute(1, "type", "button");
                b.AddAttribute(2, "class", "e-link e-numericitem" + (page == currentPage ? " e-currentitem e-active" : string.Empty));
                b.AddAttribute(3, "aria-current", page == currentPage ? "page" : null);
                b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPageAsync(target)));
                b.AddContent(5, page.ToString(CultureInfo.CurrentCulture));
                b.CloseElement();
                b.CloseRegion();
            }
            PagerButton(b, 6, "e-next", Text("Pager_NextPageTooltip", "Go to next page"), "\u203A", currentPage + 1, currentPage < pages);
            PagerButton(b, 7, "e-last", Text("Pager_LastPageTooltip", "Go to last page"), "\u00BB", pages, currentPage < pages);
            var sizes = PageSizeChoices();
            if (sizes.Count > 0)
            {
                b.OpenElement(8, "select");
                b.AddAttribute(9, "class", "e-pagerdropdown");
                b.AddAttribute(10, "aria-label", Text("Pager_PagerDropDown", "Items per page"));
                b.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ChangePageSizeAsync(Convert.ToString(e.Value))));
                foreach (var size in sizes)
                {
                    b.OpenElement(12, "option");
                    b.AddAttribute(13, "value", size.Value.ToString(CultureInfo.InvariantCulture));
                    b.AddAttribute(14, "selected", size.Value == (chosenPageSize ?? PageSize));
                    b.AddContent(15, size.Label);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.OpenElement(16, "span");
            b.AddAttribute(17, "class", "e-pagecountmsg");
            b.AddContent(18, Format(Text("Pager_CurrentPageInfo", "{0} of {1} pages"), currentPage, pages)
                + " (" + Format(Text("Pager_TotalItemsInfo", "{0} items"), total) + ")");
            b.CloseElement();
            b.CloseElement();
        }

        private static string Format(string pattern, params object[] values)
        {
            try
            {
                return string.Format(CultureInfo.CurrentCulture, pattern, values);
            }
            catch (FormatException)
            {
                return pattern;
            }
        }

        private void PagerButton(RenderTreeBuilder b, int sequence, string css, string title, string label, int page, bool enabled)
        {
            b.OpenRegion(sequence);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", "e-icons e-icon-" + css.Substring(2) + " " + css + (enabled ? string.Empty : " e-disable"));
            b.AddAttribute(3, "title", title);
            b.AddAttribute(4, "aria-label", title);
            b.AddAttribute(5, "disabled", !enabled);
            b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPageAsync(page)));
            b.AddContent(7, label);
            b.CloseElement();
            b.CloseRegion();
        }

        private List<(int Value, string Label)> PageSizeChoices()
        {
            var result = new List<(int, string)>();
            switch (PageSettings.PageSizes)
            {
                case null:
                case false:
                    return result;
                case true:
                    foreach (var size in new[] { 5, 10, 12, 20 })
                    {
                        result.Add((size, size.ToString(CultureInfo.CurrentCulture)));
                    }
                    return result;
                case System.Collections.IEnumerable list:
                    foreach (var entry in list)
                    {
                        var text = Convert.ToString(entry, CultureInfo.InvariantCulture);
                        if (string.Equals(text, "All", StringComparison.OrdinalIgnoreCase))
                        {
                            result.Add((0, Text("Pager_All", "All")));
                        }
                        else if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var size) && size > 0)
                        {
                            result.Add((size, size.ToString(CultureInfo.CurrentCulture)));
                        }
                    }
                    return result;
                default:
                    return result;
            }
        }
    }

    /// <summary>What a group caption template receives.</summary>
    public class CaptionTemplateContext
    {
        public string Field { get; set; }
        public string HeaderText { get; set; }
        public string Key { get; set; }
        public int Count { get; set; }
    }

    public class ContextMenuModel
    {
        public List<ContextMenuItemModel> Items { get; set; }
    }
}
