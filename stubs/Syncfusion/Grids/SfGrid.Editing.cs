// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): adding, editing, saving and deleting records (inline, dialog and batch).
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    public partial class SfGrid<TValue>
    {
        /// <summary>
        /// Adds, edits, saves and deletes grid records. An inline or dialog edit works on a shallow
        /// copy held in editing. Saving validates that copy and raises the begin event, then
        /// inserts it or writes its fields back into the original with CopyInto, reloads the data
        /// and raises the complete event. The saving field stops a second save of the same state
        /// while one is running. Batch mode keeps pending changes in batchClones (original to
        /// edited copy, keyed by reference), batchAdded and batchDeleted; BatchSaveAsync applies
        /// updates, then deletions, then insertions, and CloseEditAsync drops them.
        /// </summary>
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly Dictionary<TValue, TValue> batchClones = new Dictionary<TValue, TValue>(new SameRecord());
        private readonly List<TValue> batchAdded = new List<TValue>();
        private readonly List<TValue> batchDeleted = new List<TValue>();
        private EditState editing;
        private EditState saving;
        private BatchCell batchCell;
        private List<TValue> deleteConfirm;

        private sealed class SameRecord : IEqualityComparer<TValue>
        {
            public bool Equals(TValue x, TValue y) => ReferenceEquals(x, y) || (typeof(TValue).IsValueType && EqualityComparer<TValue>.Default.Equals(x, y));

            public int GetHashCode(TValue obj) => obj == null ? 0 : RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>The record being added or edited inline or in the dialog: a copy, written back when saved.</summary>
        private sealed class EditState
        {
            public bool IsAdd { get; set; }
            public TValue Original { get; set; }
            public TValue Record { get; set; }
            public int RowIndex { get; set; }
            public EditContext Context { get; set; }
        }

        /// <summary>The cell being edited in batch mode, with its value before the edit.</summary>
        private sealed class BatchCell
        {
            public TValue Record { get; set; }
            public string Field { get; set; }
            public object Previous { get; set; }
        }

        /// <summary>Whether a row is open for adding or editing.</summary>
        public bool IsEdit => editing != null || batchCell != null;

        private bool HasBatchChanges => batchClones.Count > 0 || batchAdded.Count > 0 || batchDeleted.Count > 0;

        private string PrimaryKeyField => Parts.Columns.FirstOrDefault(c => c.IsPrimaryKey && !string.IsNullOrEmpty(c.Field))?.Field;

        private EditContext EditContextFor(TValue record)
        {
            if (editing != null && ReferenceEquals(editing.Record, record))
            {
                if (editing.Context == null && record != null)
                {
                    editing.Context = new EditContext(record);
                    editing.Context.EnableDataAnnotationsValidation(Services);
                }
                return editing.Context;
            }
            if (record == null)
            {
                return null;
            }
            var context = new EditContext(record);
            context.EnableDataAnnotationsValidation(Services);
            return context;
        }

        /// <summary>After the data is read again, the row open for editing is the new record with the same primary key.</summary>
        private void FollowEditedRow()
        {
            var key = PrimaryKeyField;
            if (editing == null || editing.IsAdd || key == null || view.Any(r => ReferenceEquals(r, editing.Original)))
            {
                return;
            }
            var value = FieldReader.Get(editing.Original, key);
            var shown = view.FirstOrDefault(r => FieldReader.SameValue(FieldReader.Get(r, key), value));
            if (shown != null)
            {
                editing.Original = shown;
            }
        }

        private static TValue Copy(TValue record)
        {
            if (record == null || typeof(TValue).IsValueType)
            {
                return record;
            }
            return (TValue)MemberwiseCloneMethod.Invoke(record, null);
        }

        /// <summary>Writes the values of an edited copy back into the record the data holds.</summary>
        private static void CopyInto(TValue source, TValue target)
        {
            if (source == null || target == null || ReferenceEquals(source, target))
            {
                return;
            }
            for (var type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly)
                    {
                        field.SetValue(target, field.GetValue(source));
                    }
                }
            }
        }

        private TValue NewRecord()
        {
            TValue record;
            try
            {
                record = Activator.CreateInstance<TValue>();
            }
            catch (MissingMethodException)
            {
                record = (TValue)RuntimeHelpers.GetUninitializedObject(typeof(TValue));
            }
            foreach (var column in Parts.Columns.Where(c => c.DefaultValue != null && !string.IsNullOrEmpty(c.Field)))
            {
                FieldReader.Set(record, column.Field, column.DefaultValue);
            }
            return record;
        }

        // ---------------------------------------------------------------- adding and editing

        /// <summary>Opens a new record for editing (or, in batch mode, adds a pending row); with data, adds that record at once.</summary>
        public async Task AddRecordAsync(TValue data = default, int? index = null)
        {
            if (EditSettings.Mode == EditMode.Batch)
            {
                await BatchAddAsync(data);
                return;
            }
            if (data != null)
            {
                var args = new ActionEventArgs<TValue> { RequestType = Action.Save, Action = "Add", Data = data, RowIndex = index ?? 0, Index = index ?? 0 };
                if (!await BeginAsync(args))
                {
                    return;
                }
                await InsertAsync(args.Data, index);
                await LoadAsync(false);
                await CompleteAsync(args);
                Rerender();
                return;
            }
            if (editing != null && !await SaveEditAsync())
            {
                return;
            }
            var record = NewRecord();
            var addArgs = new ActionEventArgs<TValue> { RequestType = Action.Add, Action = "Add", Data = record, RowData = record, RowIndex = index ?? 0, Index = index ?? 0 };
            if (!await BeginAsync(addArgs))
            {
                return;
            }
            editing = new EditState { IsAdd = true, Record = addArgs.Data ?? record, RowIndex = index ?? (EditSettings.NewRowPosition == NewRowPosition.Top ? 0 : view.Count) };
            validationMessage = null;
            await CompleteAsync(addArgs);
            Rerender();
        }

        public Task AddRecord()
        {
            return InvokeAsync(() => AddRecordAsync());
        }

        /// <summary>Opens the selected row (or the given record) for editing.</summary>
        public async Task StartEditAsync()
        {
            var record = selected.LastOrDefault();
            if (record == null)
            {
                return;
            }
            await StartEditAsync(record);
        }

        private async Task StartEditAsync(TValue record)
        {
            if (!EditSettings.AllowEditing || EditSettings.Mode == EditMode.Batch)
            {
                return;
            }
            if (editing != null && !await SaveEditAsync())
            {
                return;
            }
            int index = view.IndexOf(record);
            if (Events?.OnBeginEdit.HasDelegate == true)
            {
                var begin = new BeginEditArgs<TValue> { RowData = record, RowIndex = index };
                await Events.OnBeginEdit.InvokeAsync(begin);
                if (begin.Cancel)
                {
                    return;
                }
            }
            var copy = Copy(record);
            var args = new ActionEventArgs<TValue> { RequestType = Action.BeginEdit, Action = "Edit", Data = copy, RowData = record, PreviousData = record, RowIndex = index, Index = index };
            if (!await BeginAsync(args))
            {
                return;
            }
            editing = new EditState { Original = record, Record = args.Data ?? copy, RowIndex = index };
            validationMessage = null;
            await CompleteAsync(args);
            Rerender();
        }

        /// <summary>Saves the open edit (or, in batch mode, the pending batch changes).</summary>
        public async Task EndEditAsync()
        {
            if (EditSettings.Mode == EditMode.Batch)
            {
                await BatchSaveAsync();
            }
            else
            {
                await SaveEditAsync();
            }
            Rerender();
        }

        /// <summary>Closes the open edit without saving (in batch mode, drops the pending changes).</summary>
        public async Task CloseEditAsync()
        {
            if (EditSettings.Mode == EditMode.Batch)
            {
                batchCell = null;
                batchClones.Clear();
                batchAdded.Clear();
                batchDeleted.Clear();
                Rerender();
                return;
            }
            if (editing == null)
            {
                return;
            }
            var args = new ActionEventArgs<TValue> { RequestType = Action.Cancel, Action = editing.IsAdd ? "Add" : "Edit", Data = editing.Record, RowData = editing.Original, RowIndex = editing.RowIndex };
            if (!await BeginAsync(args))
            {
                return;
            }
            editing = null;
            validationMessage = null;
            await CompleteAsync(args);
            Rerender();
        }

        /// <summary>Checks the columns' ValidationRules and the record's data annotations.</summary>
        private bool Validate(TValue record, EditContext context)
        {
            var problems = new List<string>();
            if (context != null && !context.Validate())
            {
                problems.AddRange(context.GetValidationMessages());
            }
            foreach (var column in Parts.Columns.Where(c => c.ValidationRules != null && !string.IsNullOrEmpty(c.Field)))
            {
                var rules = column.ValidationRules;
                var value = FieldReader.Get(record, column.Field);
                var text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
                if (rules.Required && (value == null || text.Trim().Length == 0))
                {
                    problems.Add(column.Title + " is required.");
                    continue;
                }
                if (value == null)
                {
                    continue;
                }
                if (rules.MinLength > 0 && text.Length < rules.MinLength)
                {
                    problems.Add(string.Format(CultureInfo.CurrentCulture, "{0}: at least {1} characters.", column.Title, rules.MinLength));
                }
                if (rules.MaxLength > 0 && text.Length > rules.MaxLength)
                {
                    problems.Add(string.Format(CultureInfo.CurrentCulture, "{0}: at most {1} characters.", column.Title, rules.MaxLength));
                }
                bool numeric = double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var number);
                if (rules.Number && !numeric)
                {
                    problems.Add(column.Title + ": a number is needed.");
                }
                if (rules.Min.HasValue && numeric && number < rules.Min.Value)
                {
                    problems.Add(string.Format(CultureInfo.CurrentCulture, "{0}: at least {1}.", column.Title, rules.Min.Value));
                }
                if (rules.Max.HasValue && numeric && number > rules.Max.Value)
                {
                    problems.Add(string.Format(CultureInfo.CurrentCulture, "{0}: at most {1}.", column.Title, rules.Max.Value));
                }
            }
            validationMessage = problems.Count == 0 ? null : string.Join(" ", problems.Distinct());
            return problems.Count == 0;
        }

        /// <summary>Saves the record open inline or in the dialog; false when it stays open.</summary>
        private async Task<bool> SaveEditAsync()
        {
            if (editing == null)
            {
                return true;
            }
            var state = editing;
            if (saving == state)
            {
                // Already being saved (Enter on the Update button both presses it and reaches the row).
                return false;
            }
            if (!Validate(state.Record, EditContextFor(state.Record)))
            {
                Rerender();
                return false;
            }
            saving = state;
            try
            {
                return await SaveAsync(state);
            }
            finally
            {
                saving = null;
            }
        }

        /// <summary>Raises OnActionBegin for the save, puts the record into the data and raises OnActionComplete.</summary>
        private async Task<bool> SaveAsync(EditState state)
        {
            var args = new ActionEventArgs<TValue>
            {
                RequestType = Action.Save,
                Action = state.IsAdd ? "Add" : "Edit",
                Data = state.Record,
                PreviousData = state.Original,
                RowData = state.IsAdd ? state.Record : state.Original,
                RowIndex = state.RowIndex,
                Index = state.RowIndex
            };
            if (!await BeginAsync(args))
            {
                return false;
            }
            if (editing != state)
            {
                // The handler closed or refreshed the grid itself.
                await CompleteAsync(args);
                return true;
            }
            if (state.IsAdd)
            {
                await InsertAsync(args.Data, EditSettings.NewRowPosition == NewRowPosition.Top ? 0 : null);
            }
            else
            {
                await UpdateAsync(state.Original, args.Data);
            }
            editing = null;
            validationMessage = null;
            await LoadAsync(false);
            await CompleteAsync(args);
            return true;
        }

        /// <summary>Puts a new record into the data: through the DataManager, or into the DataSource list.</summary>
        private async Task InsertAsync(TValue record, int? index)
        {
            if (IsRemote)
            {
                await dataManager.InsertAsync(record, typeof(TValue), PrimaryKeyField);
                return;
            }
            var list = WritableList();
            int at = index ?? list.Count;
            at = Math.Max(0, Math.Min(at, list.Count));
            list.Insert(at, record);
            await NotifyDataSourceAsync();
        }

        private async Task UpdateAsync(TValue original, TValue edited)
        {
            if (IsRemote)
            {
                var saved = await dataManager.UpdateAsync(edited, PrimaryKeyField, typeof(TValue));
                CopyInto(saved is TValue typed ? typed : edited, original);
                return;
            }
            CopyInto(edited, original);
            await NotifyDataSourceAsync();
        }

        private async Task RemoveAsync(TValue record)
        {
            if (IsRemote)
            {
                await dataManager.RemoveAsync(record, PrimaryKeyField);
                return;
            }
            var list = WritableList();
            int index = IndexIn(list, record);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            selected.RemoveAll(s => ReferenceEquals(s, record));
            await NotifyDataSourceAsync();
        }

        private int IndexIn(IList list, TValue record)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], record))
                {
                    return i;
                }
            }
            var key = PrimaryKeyField;
            if (key != null)
            {
                var value = FieldReader.Get(record, key);
                for (int i = 0; i < list.Count; i++)
                {
                    if (FieldReader.SameValue(FieldReader.Get(list[i], key), value))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>The list that holds the local records: the DataSource itself when it can change, else a copy of it.</summary>
        private IList WritableList()
        {
            if (DataSource is IList list && !list.IsReadOnly && !list.IsFixedSize && localCopy == null)
            {
                return list;
            }
            if (localCopy == null)
            {
                localCopy = (DataSource ?? Enumerable.Empty<TValue>()).ToList();
                lastDataSource = DataSource;
            }
            return localCopy;
        }

        private async Task NotifyDataSourceAsync()
        {
            if (DataSourceChanged.HasDelegate)
            {
                await DataSourceChanged.InvokeAsync(localCopy ?? DataSource);
            }
        }

        // ---------------------------------------------------------------- deleting

        /// <summary>Deletes the selected records (in batch mode, marks them for deletion).</summary>
        public Task DeleteRecordAsync()
        {
            return DeleteRecordsAsync(SelectedRecords, true);
        }

        /// <summary>
        /// fieldName is ignored in this stub. Syncfusion matches on the named field and falls back
        /// to the primary key column only when no field is given. Here the record is found by
        /// reference, and otherwise by the first primary key column.
        /// </summary>
        public Task DeleteRecordAsync(string fieldName, TValue data)
        {
            return DeleteRecordsAsync(new List<TValue> { data }, true);
        }

        private async Task DeleteRecordsAsync(List<TValue> records, bool ask)
        {
            if (records == null || records.Count == 0 || !EditSettings.AllowDeleting && ask)
            {
                return;
            }
            if (EditSettings.Mode == EditMode.Batch)
            {
                foreach (var record in records)
                {
                    await BatchDeleteAsync(record);
                }
                Rerender();
                return;
            }
            if (ask && EditSettings.ShowDeleteConfirmDialog)
            {
                deleteConfirm = records;
                Rerender();
                return;
            }
            foreach (var record in records)
            {
                int index = view.IndexOf(record);
                var args = new ActionEventArgs<TValue> { RequestType = Action.Delete, Data = record, RowData = record, RowIndex = index, Index = index };
                if (!await BeginAsync(args))
                {
                    continue;
                }
                await RemoveAsync(record);
                await LoadAsync(false);
                await CompleteAsync(args);
            }
            Rerender();
        }

        // ---------------------------------------------------------------- changing rows from code

        /// <summary>Writes data into the row whose primary key is key and redraws it.</summary>
        public Task SetRowDataAsync(object key, TValue data, bool isDataSourceChangeRequired = false)
        {
            var field = PrimaryKeyField;
            var rows = DisplayRecords();
            var row = field == null ? default : rows.FirstOrDefault(r => FieldReader.SameValue(FieldReader.Get(r, field), key));
            if (row == null && key is int index && field == null && index >= 0 && index < rows.Count)
            {
                row = rows[index];
            }
            if (row != null)
            {
                CopyInto(data, row);
                var state = StateOf(row);
                state.Bound = false;
                RaiseRowDataBound();
            }
            Rerender();
            return Task.CompletedTask;
        }

        /// <summary>Saves data into the row at index (of the current page) and closes any open edit.</summary>
        public async Task UpdateRowAsync(int index, TValue data)
        {
            var rows = DisplayRecords();
            TValue row = editing != null && !editing.IsAdd && (index < 0 || index >= rows.Count || ReferenceEquals(rows[index], editing.Original)) ? editing.Original
                : index >= 0 && index < rows.Count ? rows[index] : default;
            editing = null;
            validationMessage = null;
            if (row != null)
            {
                if (EditSettings.Mode == EditMode.Batch)
                {
                    CopyInto(data, row);
                }
                else
                {
                    await UpdateAsync(OriginalOf(row), data);
                }
            }
            if (!IsRemote)
            {
                ComputeLocalView();
            }
            Rerender();
        }

        /// <summary>Sets one field of the row at index; in batch mode the change stays pending.</summary>
        public Task UpdateCellAsync(int rowIndex, string field, object value)
        {
            var rows = DisplayRecords();
            if (rowIndex < 0 || rowIndex >= rows.Count)
            {
                return Task.CompletedTask;
            }
            var row = rows[rowIndex];
            if (EditSettings.Mode == EditMode.Batch)
            {
                row = BatchCopyOf(row);
            }
            FieldReader.Set(row, field, value);
            Rerender();
            return Task.CompletedTask;
        }

        // ---------------------------------------------------------------- batch editing

        /// <summary>The pending copy of a row in batch mode (made on its first change).</summary>
        private TValue BatchCopyOf(TValue shown)
        {
            if (batchAdded.Contains(shown) || batchClones.Values.Any(v => ReferenceEquals(v, shown)))
            {
                return shown;
            }
            if (!batchClones.TryGetValue(shown, out var copy))
            {
                copy = Copy(shown);
                batchClones[shown] = copy;
                if (selected.Remove(shown))
                {
                    selected.Add(copy);
                }
            }
            return copy;
        }

        /// <summary>Opens the cell of the given row and field for editing (batch mode).</summary>
        public async Task EditCellAsync(int rowIndex, string fieldName)
        {
            if (EditSettings.Mode != EditMode.Batch || !EditSettings.AllowEditing && !batchAdded.Any())
            {
                return;
            }
            await SaveCellAsync();
            var rows = DisplayRecords();
            if (rowIndex < 0 || rowIndex >= rows.Count)
            {
                return;
            }
            var column = Parts.Columns.FirstOrDefault(c => c.Field == fieldName);
            bool isNew = batchAdded.Contains(rows[rowIndex]);
            if (column == null || (isNew ? !column.AllowAdding : !column.AllowEditing || column.IsPrimaryKey) && column.EditTemplate == null)
            {
                return;
            }
            var record = BatchCopyOf(rows[rowIndex]);
            batchCell = new BatchCell { Record = record, Field = fieldName, Previous = FieldReader.Get(record, fieldName) };
            Rerender();
        }

        public Task EditCell(int rowIndex, string field) => EditCellAsync(rowIndex, field);

        /// <summary>Ends the edit of the open batch cell, raising OnCellSave and CellSaved.</summary>
        private async Task SaveCellAsync()
        {
            var cell = batchCell;
            if (cell == null)
            {
                return;
            }
            batchCell = null;
            var value = FieldReader.Get(cell.Record, cell.Field);
            var args = new CellSaveArgs<TValue> { Action = batchAdded.Contains(cell.Record) ? "Add" : "Edit", ColumnName = cell.Field, Value = value, PreviousValue = cell.Previous, RowData = cell.Record, Data = cell.Record };
            if (Events?.OnCellSave.HasDelegate == true)
            {
                await Events.OnCellSave.InvokeAsync(args);
            }
            if (args.Cancel)
            {
                FieldReader.Set(cell.Record, cell.Field, cell.Previous);
                return;
            }
            if (!FieldReader.SameValue(args.Value, value))
            {
                FieldReader.Set(cell.Record, cell.Field, args.Value);
            }
            if (Events?.CellSaved.HasDelegate == true)
            {
                await Events.CellSaved.InvokeAsync(args);
            }
        }

        /// <summary>Whether a key press is the move named in the key settings ("Tab", "shiftTab", "Enter", ...).</summary>
        private static bool IsKey(KeyboardEventArgs e, string setting, string fallback)
        {
            var name = setting ?? fallback;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            bool shift = name.StartsWith("shift", StringComparison.OrdinalIgnoreCase);
            var key = shift ? name.Substring(5) : name;
            return string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && e.ShiftKey == shift;
        }

        private async Task BatchCellKeyAsync(KeyboardEventArgs e)
        {
            if (batchCell == null)
            {
                return;
            }
            if (e.Key == "Escape")
            {
                FieldReader.Set(batchCell.Record, batchCell.Field, batchCell.Previous);
                batchCell = null;
                return;
            }
            var keys = Parts.KeySettings;
            bool right = IsKey(e, keys?.MoveRightCell, "Tab");
            bool left = IsKey(e, keys?.MoveLeftCell, "shiftTab");
            bool down = IsKey(e, keys?.MoveDownCell, EditSettings.AllowNextRowEdit ? "Enter" : null);
            bool up = IsKey(e, keys?.MoveUpCell, "shiftEnter");
            if (!right && !left && !down && !up && e.Key != "Enter" && e.Key != "Tab")
            {
                return;
            }
            var rows = DisplayRecords();
            int row = rows.IndexOf(batchCell.Record);
            var editable = ShownColumns().Where(c => !string.IsNullOrEmpty(c.Field) && c.Commands.Count == 0 && !c.IsCheckBox && (c.AllowEditing || c.EditTemplate != null)).ToList();
            int col = editable.FindIndex(c => c.Field == batchCell.Field);
            await SaveCellAsync();
            if (right || left)
            {
                int next = col + (right ? 1 : -1);
                if (next >= 0 && next < editable.Count)
                {
                    await EditCellAsync(row, editable[next].Field);
                }
                else if (right && row + 1 < rows.Count && editable.Count > 0)
                {
                    await EditCellAsync(row + 1, editable[0].Field);
                }
            }
            else if ((down && row + 1 < rows.Count) || (up && row > 0))
            {
                await EditCellAsync(row + (down ? 1 : -1), editable.ElementAtOrDefault(col)?.Field);
            }
        }

        private async Task BatchAddAsync(TValue data)
        {
            if (!EditSettings.AllowAdding)
            {
                return;
            }
            await SaveCellAsync();
            var args = new BeforeBatchAddArgs<TValue> { DefaultData = data ?? NewRecord() };
            if (Events?.OnBatchAdd.HasDelegate == true)
            {
                await Events.OnBatchAdd.InvokeAsync(args);
            }
            if (args.Cancel || args.DefaultData == null)
            {
                return;
            }
            batchAdded.Add(args.DefaultData);
            var first = ShownColumns().FirstOrDefault(c => !string.IsNullOrEmpty(c.Field) && c.Commands.Count == 0 && !c.IsCheckBox && c.IsShown && (c.AllowAdding || c.EditTemplate != null) && !(c.IsPrimaryKey && c.EditTemplate == null));
            if (first != null)
            {
                await EditCellAsync(DisplayRecords().IndexOf(args.DefaultData), first.Field);
            }
            Rerender();
        }

        private async Task BatchDeleteAsync(TValue shown)
        {
            var key = PrimaryKeyField;
            var args = new BeforeBatchDeleteArgs<TValue>
            {
                RowData = shown,
                RowIndex = DisplayRecords().IndexOf(shown),
                Where = key == null ? null : new List<Data.WhereFilter> { new Data.WhereFilter { Field = key, Operator = "equal", value = FieldReader.Get(shown, key) } }
            };
            if (Events?.OnBatchDelete.HasDelegate == true)
            {
                await Events.OnBatchDelete.InvokeAsync(args);
            }
            if (args.Cancel)
            {
                return;
            }
            if (batchCell != null && ReferenceEquals(batchCell.Record, shown))
            {
                batchCell = null;
            }
            selected.RemoveAll(s => ReferenceEquals(s, shown));
            if (batchAdded.Remove(shown))
            {
                return;
            }
            var original = OriginalOf(shown);
            batchClones.Remove(original);
            if (!batchDeleted.Contains(original))
            {
                batchDeleted.Add(original);
            }
        }

        /// <summary>The pending batch changes: rows added, changed (their edited copies) and deleted.</summary>
        public async Task<BatchChanges<TValue>> GetBatchChangesAsync()
        {
            await SaveCellAsync();
            return CurrentBatchChanges();
        }

        private BatchChanges<TValue> CurrentBatchChanges()
        {
            return new BatchChanges<TValue>
            {
                AddedRecords = batchAdded.ToList(),
                ChangedRecords = batchClones.Values.ToList(),
                DeletedRecords = batchDeleted.ToList()
            };
        }

        /// <summary>The rows of the current page with the pending batch changes.</summary>
        public List<TValue> GetBatchCurrentViewRecords() => DisplayRecords().ToList();

        /// <summary>Applies the pending batch changes to the data after OnBatchSave.</summary>
        private async Task BatchSaveAsync()
        {
            await SaveCellAsync();
            if (!HasBatchChanges)
            {
                return;
            }
            var changes = CurrentBatchChanges();
            var args = new BeforeBatchSaveArgs<TValue> { BatchChanges = changes };
            if (Events?.OnBatchSave.HasDelegate == true)
            {
                await Events.OnBatchSave.InvokeAsync(args);
            }
            if (args.Cancel)
            {
                return;
            }
            foreach (var pair in batchClones.ToList())
            {
                selected.RemoveAll(s => ReferenceEquals(s, pair.Value));
                await UpdateAsync(pair.Key, pair.Value);
            }
            foreach (var record in batchDeleted.ToList())
            {
                await RemoveAsync(record);
            }
            foreach (var record in batchAdded.ToList())
            {
                await InsertAsync(record, EditSettings.NewRowPosition == NewRowPosition.Top ? 0 : null);
            }
            batchClones.Clear();
            batchAdded.Clear();
            batchDeleted.Clear();
            await LoadAsync(false);
        }
    }
}
