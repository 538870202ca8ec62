// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): selection, paging, sorting, filtering, searching and the grid's public methods.
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    public class GridValueProperty
    {
        public string Identifier { get; set; }
    }

    public partial class SfGrid<TValue>
    {
        private readonly List<TValue> selected = new List<TValue>();
        private (int Row, int Cell)? selectedCell;

        /// <summary>The rows as drawn: the current page, with batch changes shown in place.</summary>
        private List<TValue> DisplayRecords()
        {
            if (EditSettings.Mode != EditMode.Batch || (batchClones.Count == 0 && batchAdded.Count == 0 && batchDeleted.Count == 0))
            {
                return view;
            }
            var rows = view.Where(r => !batchDeleted.Contains(r)).Select(r => batchClones.TryGetValue(r, out var clone) ? clone : r).ToList();
            if (EditSettings.NewRowPosition == NewRowPosition.Top)
            {
                rows.InsertRange(0, batchAdded.AsEnumerable().Reverse());
            }
            else
            {
                rows.AddRange(batchAdded);
            }
            return rows;
        }

        /// <summary>The record stored in the data for a row that is drawn (a batch copy maps back to its original).</summary>
        private TValue OriginalOf(TValue shown)
        {
            foreach (var pair in batchClones)
            {
                if (ReferenceEquals(pair.Value, shown))
                {
                    return pair.Key;
                }
            }
            return shown;
        }

        private bool IsSelected(TValue record) => selected.Any(s => ReferenceEquals(s, record) || ReferenceEquals(s, OriginalOf(record)));

        private bool MultipleSelection => Parts.SelectionSettings?.Type == SelectionType.Multiple || ShownColumns().Any(c => c.IsCheckBox);

        /// <summary>Raises OnActionBegin; false when the handler cancelled the action.</summary>
        private async Task<bool> BeginAsync(ActionEventArgs<TValue> args)
        {
            if (Events?.OnActionBegin.HasDelegate == true)
            {
                await Events.OnActionBegin.InvokeAsync(args);
            }
            return !args.Cancel;
        }

        private async Task CompleteAsync(ActionEventArgs<TValue> args)
        {
            if (Events?.OnActionComplete.HasDelegate == true)
            {
                await Events.OnActionComplete.InvokeAsync(args);
            }
        }

        // ---------------------------------------------------------------- clicks and selection

        private async Task RowClickAsync(TValue record, int index, MouseEventArgs e)
        {
            if (Events?.OnRecordClick.HasDelegate == true)
            {
                await Events.OnRecordClick.InvokeAsync(new RecordClickEventArgs<TValue> { RowData = record, RowIndex = index });
            }
            if (!AllowSelection || (Parts.SelectionSettings?.Mode ?? SelectionMode.Row) == SelectionMode.Cell)
            {
                return;
            }
            bool add = MultipleSelection && (e.CtrlKey || e.MetaKey);
            if (IsSelected(record) && (add || (Parts.SelectionSettings?.EnableToggle ?? true)) && (add || selected.Count == 1))
            {
                await DeselectAsync(new List<TValue> { record }, false);
                return;
            }
            await SelectAsync(record, index, add, false);
        }

        private async Task<bool> SelectAsync(TValue record, int index, bool add, bool headerCheckbox)
        {
            if (Events?.RowSelecting.HasDelegate == true)
            {
                var selecting = new RowSelectingEventArgs<TValue> { Data = record, RowIndex = index };
                await Events.RowSelecting.InvokeAsync(selecting);
                if (selecting.Cancel)
                {
                    return false;
                }
            }
            if (!add)
            {
                var others = selected.Where(s => !ReferenceEquals(s, record)).ToList();
                if (others.Count > 0)
                {
                    await DeselectAsync(others, false);
                }
            }
            int previous = selected.Count > 0 ? DisplayRecords().IndexOf(selected[^1]) : -1;
            if (!IsSelected(record))
            {
                selected.Add(record);
            }
            if (Events?.RowSelected.HasDelegate == true)
            {
                await Events.RowSelected.InvokeAsync(new RowSelectEventArgs<TValue>
                {
                    Data = record,
                    RowIndex = index,
                    RowIndexes = SelectedRowIndexes,
                    PreviousRowIndex = previous,
                    IsHeaderCheckboxClicked = headerCheckbox
                });
            }
            return true;
        }

        private async Task DeselectAsync(List<TValue> records, bool headerCheckbox)
        {
            foreach (var record in records)
            {
                int index = DisplayRecords().IndexOf(record);
                selected.RemoveAll(s => ReferenceEquals(s, record) || ReferenceEquals(s, OriginalOf(record)));
                if (Events?.RowDeselected.HasDelegate == true)
                {
                    await Events.RowDeselected.InvokeAsync(new RowDeselectEventArgs<TValue> { Data = record, RowIndex = index, RowIndexes = SelectedRowIndexes, IsHeaderCheckboxClicked = headerCheckbox });
                }
            }
        }

        private async Task ToggleSelectionAsync(TValue record, int index)
        {
            if (IsSelected(record))
            {
                await DeselectAsync(new List<TValue> { record }, false);
            }
            else
            {
                await SelectAsync(record, index, true, false);
            }
        }

        private async Task SelectAllAsync(bool on)
        {
            var records = DisplayRecords();
            if (on)
            {
                for (int i = 0; i < records.Count; i++)
                {
                    if (!IsSelected(records[i]))
                    {
                        await SelectAsync(records[i], i, true, true);
                    }
                }
            }
            else
            {
                await DeselectAsync(selected.ToList(), true);
            }
        }

        private async Task RowDoubleClickAsync(TValue record, int index)
        {
            if (Events?.OnRecordDoubleClick.HasDelegate == true)
            {
                await Events.OnRecordDoubleClick.InvokeAsync(new RecordDoubleClickEventArgs<TValue> { RowData = record, RowIndex = index });
            }
            var settings = EditSettings;
            if (settings.AllowEditing && settings.AllowEditOnDblClick && settings.Mode != EditMode.Batch && !(editing != null && ReferenceEquals(editing.Original, record)))
            {
                await StartEditAsync(record);
            }
        }

        private async Task CellClickAsync(TValue record, GridColumn column, int rowIndex, int cellIndex)
        {
            var mode = Parts.SelectionSettings?.Mode ?? SelectionMode.Row;
            if (mode != SelectionMode.Row && AllowSelection)
            {
                selectedCell = (rowIndex, cellIndex);
                if (Events?.CellSelected.HasDelegate == true)
                {
                    await Events.CellSelected.InvokeAsync(new CellSelectEventArgs<TValue> { Data = record, RowIndex = rowIndex, CellIndex = cellIndex });
                }
            }
            if (EditSettings.Mode == EditMode.Batch && EditSettings.AllowEditing && column.Commands.Count == 0 && !column.IsCheckBox && !string.IsNullOrEmpty(column.Field))
            {
                await EditCellAsync(rowIndex, column.Field);
            }
        }

        // ---------------------------------------------------------------- selection methods

        public List<TValue> SelectedRecords => selected.ToList();

        public List<int> SelectedRowIndexes
        {
            get
            {
                var rows = DisplayRecords();
                return selected.Select(s => rows.FindIndex(r => ReferenceEquals(r, s) || ReferenceEquals(OriginalOf(r), s))).Where(i => i >= 0).ToList();
            }
        }

        public Task<List<TValue>> GetSelectedRecordsAsync() => Task.FromResult(SelectedRecords);

        /// <summary>
        /// Only the last clicked cell is kept, so at most one pair comes back; the package's grid
        /// can hold several selected cells.
        /// </summary>
        public Task<List<(int rowIndex, int cellIndex)>> GetSelectedRowCellIndexesAsync()
        {
            var result = new List<(int rowIndex, int cellIndex)>();
            if (selectedCell != null)
            {
                result.Add((selectedCell.Value.Row, selectedCell.Value.Cell));
            }
            return Task.FromResult(result);
        }

        public async Task SelectRowAsync(int index, bool isToggle = false)
        {
            var rows = DisplayRecords();
            if (index < 0 || index >= rows.Count)
            {
                return;
            }
            if (isToggle && IsSelected(rows[index]))
            {
                await DeselectAsync(new List<TValue> { rows[index] }, false);
            }
            else
            {
                await SelectAsync(rows[index], index, false, false);
            }
            Rerender();
        }

        // ---------------------------------------------------------------- paging, sorting, filtering, searching

        public async Task GoToPageAsync(int pageNo)
        {
            int target = Math.Max(1, Math.Min(pageNo, PageCount));
            if (target == currentPage)
            {
                return;
            }
            var args = new ActionEventArgs<TValue> { RequestType = Action.Paging, CurrentPage = target, PreviousPage = currentPage };
            if (!await BeginAsync(args))
            {
                return;
            }
            currentPage = target;
            selected.Clear();
            await LoadAsync(false);
            await CompleteAsync(args);
            Rerender();
        }

        private async Task ChangePageSizeAsync(string value)
        {
            if (!int.TryParse(value, out var size))
            {
                return;
            }
            chosenPageSize = size;
            currentPage = 1;
            await LoadAsync(false);
            Rerender();
        }

        /// <summary>
        /// Takes no direction: each call moves the column from unsorted to ascending, then
        /// descending, then unsorted again; the package's method sorts in the direction it is
        /// given.
        /// </summary>
        public async Task SortByColumnAsync(string columnName, bool isMultiSort = false)
        {
            var current = SortState(columnName);
            var direction = current == null ? "ascending" : current == "ascending" ? "descending" : null;
            await SortAsync(columnName, direction, isMultiSort);
        }

        private async Task SortAsync(string field, string direction, bool multi)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Sorting, ColumnName = field, Direction = direction };
            if (!await BeginAsync(args))
            {
                return;
            }
            if (!multi)
            {
                sorts.RemoveAll(s => s.Name != field);
            }
            sorts.RemoveAll(s => s.Name == field);
            if (direction != null)
            {
                sorts.Add(new Sort { Name = field, Direction = direction });
            }
            await LoadAsync(false);
            await CompleteAsync(args);
            Rerender();
        }

        public async Task ClearSortingAsync()
        {
            sorts.Clear();
            await LoadAsync(false);
            Rerender();
        }

        /// <summary>Filters a column; the filter replaces the column's earlier one. A null value removes it.</summary>
        public async Task FilterByColumnAsync(string fieldName, string filterOperator, object filterValue, string predicate = null, bool? caseSensitive = null,
            bool? ignoreAccent = null, object actualFilterValue = null, object actualOperator = null, object previousValue = null)
        {
            // ignoreAccent, actualFilterValue, actualOperator and previousValue are not used by
            // this stub; the package's grid applies ignoreAccent when it compares values.
            var op = ParseOperator(filterOperator);
            var args = new ActionEventArgs<TValue>
            {
                RequestType = Action.Filtering,
                ColumnName = fieldName,
                CurrentFilteringColumn = fieldName,
                CurrentFilterObject = new PredicateModel<object> { Field = fieldName, Operator = op, Value = filterValue, Predicate = predicate ?? "and" }
            };
            if (!await BeginAsync(args))
            {
                Rerender();
                return;
            }
            var filters = FilterSettings.Columns ??= new List<GridFilterColumn>();
            filters.RemoveAll(f => f.Field == fieldName);
            if (filterValue != null && !(filterValue is string text && text.Length == 0))
            {
                filters.Add(new GridFilterColumn
                {
                    Field = fieldName,
                    Operator = args.CurrentFilterObject.Operator,
                    Value = args.CurrentFilterObject.Value,
                    Predicate = predicate ?? "and",
                    MatchCase = caseSensitive ?? false,
                    Uid = Parts.Columns.FirstOrDefault(c => c.Field == fieldName)?.Uid
                });
            }
            currentPage = 1;
            await LoadAsync(false);
            await CompleteAsync(args);
            Rerender();
        }

        private static Operator ParseOperator(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Operator.Equal;
            }
            var key = name.Replace(" ", string.Empty);
            if (string.Equals(key, "equals", StringComparison.OrdinalIgnoreCase))
            {
                return Operator.Equal;
            }
            return Enum.TryParse<Operator>(key, true, out var op) ? op : Operator.Equal;
        }

        public async Task ClearFilteringAsync()
        {
            FilterSettings.Columns?.Clear();
            currentPage = 1;
            await LoadAsync(false);
            Rerender();
        }

        public async Task ClearFilteringAsync(string fieldName)
        {
            FilterSettings.Columns?.RemoveAll(f => f.Field == fieldName);
            currentPage = 1;
            await LoadAsync(false);
            Rerender();
        }

        public void ClearFiltering()
        {
            _ = InvokeAsync(ClearFilteringAsync);
        }

        public async Task SearchAsync(string searchString)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Searching, SearchString = searchString };
            if (!await BeginAsync(args))
            {
                return;
            }
            searchText = string.IsNullOrEmpty(searchString) ? null : searchString;
            currentPage = 1;
            await LoadAsync(false);
            await CompleteAsync(args);
            Rerender();
        }

        public void Search(string searchString)
        {
            _ = InvokeAsync(() => SearchAsync(searchString));
        }

        // ---------------------------------------------------------------- reading and refreshing

        /// <summary>Reads the data again; an open inline or dialog edit is closed.</summary>
        public async Task Refresh()
        {
            if (EditSettings.Mode != EditMode.Batch)
            {
                editing = null;
                validationMessage = null;
            }
            var args = new ActionEventArgs<TValue> { RequestType = Action.Refresh };
            await LoadAsync(true);
            await CompleteAsync(args);
            preventRender = false;
            Rerender();
        }

        public Task RefreshAsync() => Refresh();

        public Task RefreshColumnsAsync()
        {
            Rerender();
            return Task.CompletedTask;
        }

        public Task<List<TValue>> GetCurrentViewRecordsAsync() => Task.FromResult(DisplayRecords().ToList());

        public Task<List<GridColumn>> GetColumnsAsync() => Task.FromResult(OrderedColumns().ToList());

        public Task<List<GridColumn>> GetColumns() => GetColumnsAsync();

        public Task<List<GridColumn>> GetVisibleColumnsAsync() => Task.FromResult(ShownColumns());

        public Task<List<string>> GetColumnFieldNamesAsync() => Task.FromResult(OrderedColumns().Where(c => !string.IsNullOrEmpty(c.Field)).Select(c => c.Field).ToList());

        public Task<int> GetRowIndexByPrimaryKeyAsync(object value)
        {
            var key = PrimaryKeyField;
            if (key == null)
            {
                return Task.FromResult(-1);
            }
            return Task.FromResult(DisplayRecords().FindIndex(r => FieldReader.SameValue(FieldReader.Get(r, key), value)));
        }

        public Task<List<(int rowIndex, int cellIndex)>> GetSelectedRowCellIndexes() => GetSelectedRowCellIndexesAsync();

        public Task<List<string>> GetColumnFieldNames() => GetColumnFieldNamesAsync();

        /// <summary>The grid's primary key field, or null when no column is the primary key.</summary>
        public GridValueProperty ValueProperty => PrimaryKeyField is string key ? new GridValueProperty { Identifier = key } : null;

        /// <summary>
        /// Does nothing in this stub; the package's grid shows its loading spinner.
        /// </summary>
        public Task ShowSpinnerAsync() => Task.CompletedTask;

        /// <summary>
        /// Does nothing in this stub; the package's grid hides its loading spinner.
        /// </summary>
        public Task HideSpinnerAsync() => Task.CompletedTask;

        // ---------------------------------------------------------------- columns

        private IEnumerable<GridColumn> FindColumns(IEnumerable<string> names, string by)
        {
            bool byField = string.Equals(by, "Field", StringComparison.OrdinalIgnoreCase);
            var list = names?.ToList() ?? new List<string>();
            return Parts.Columns.Where(c => list.Contains(byField ? c.Field : c.HeaderText));
        }

        private Task SetShownAsync(IEnumerable<string> names, string by, bool shown)
        {
            foreach (var column in FindColumns(names, by))
            {
                column.ShownByGrid = shown;
            }
            Rerender();
            return Task.CompletedTask;
        }

        public Task ShowColumnAsync(string columnName, string showBy = "") => SetShownAsync(new[] { columnName }, showBy, true);

        public Task HideColumnAsync(string columnName, string hideBy = "") => SetShownAsync(new[] { columnName }, hideBy, false);

        public Task ShowColumnsAsync(string[] columnNames, string showBy = "") => SetShownAsync(columnNames, showBy, true);

        public Task HideColumnsAsync(string[] columnNames, string hideBy = "") => SetShownAsync(columnNames, hideBy, false);

        public Task ShowColumnChooserAsync()
        {
            columnChooserOpen = true;
            Rerender();
            return Task.CompletedTask;
        }

        /// <summary>Opens the column chooser; the stand-in shows it under the toolbar whatever the position asked.</summary>
        public Task ShowColumnChooserAsync(double x, double y) => ShowColumnChooserAsync();

        // ---------------------------------------------------------------- detail rows and groups

        public Task ExpandAllDetailRowAsync()
        {
            foreach (var record in DisplayRecords())
            {
                StateOf(record).Expanded = true;
            }
            Rerender();
            return Task.CompletedTask;
        }

        public Task CollapseAllDetailRowAsync()
        {
            foreach (var record in DisplayRecords())
            {
                StateOf(record).Expanded = false;
            }
            Rerender();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Does nothing in this stub; the package's grid expands every group.
        /// </summary>
        public Task ExpandAllGroupAsync() => Task.CompletedTask;

        /// <summary>
        /// Does nothing in this stub; the package's grid collapses every group.
        /// </summary>
        public Task CollapseAllGroupAsync() => Task.CompletedTask;
    }
}
