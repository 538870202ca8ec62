// Stand-in for the Syncfusion package (Syncfusion.Blazor.Grids): the grid, its parameters, state and data loading.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>
    /// Shows its DataSource (or what its SfDataManager reads) as an HTML table through its columns; pages, sorts,
    /// filters, searches, selects, edits (inline, dialog or batch) and raises the events of its GridEvents.
    /// </summary>
    [CascadingTypeParameter(nameof(TValue))]
    public partial class SfGrid<TValue> : ComponentBase, IGridParent, IDataManagerHost, IDisposable
    {
        private readonly GridFilterSettings defaultFilterSettings = new GridFilterSettings();
        private readonly GridPageSettings defaultPageSettings = new GridPageSettings();
        private readonly GridEditSettings defaultEditSettings = new GridEditSettings();
        private readonly List<Sort> sorts = new List<Sort>();
        private readonly Dictionary<object, RowState> rowStates = new Dictionary<object, RowState>(ReferenceEqualityComparer.Instance);

        private List<TValue> view = new List<TValue>();
        private List<TValue> localCopy;
        private IEnumerable<TValue> lastDataSource;
        private string lastQuery;
        private int total;
        private int currentPage = 1;
        private int? chosenPageSize;
        private string searchText;
        private bool rendered;
        private bool loaded;
        private bool preventRender;
        private bool sortsApplied;
        private DataManager dataManager;

        [Inject] private IServiceProvider Services { get; set; }

        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public EventCallback<IEnumerable<TValue>> DataSourceChanged { get; set; }
        [Parameter] public Query Query { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string ID { get; set; }

        /// <summary>The toolbar items: names of built-in items ("Add", "Edit", "Delete", "Update", "Cancel", "Search",
        /// "ExcelExport", "PdfExport", "Print", "ColumnChooser", ...) and ItemModel objects.</summary>
        [Parameter] public object Toolbar { get; set; }
        [Parameter] public object ContextMenuItems { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public double RowHeight { get; set; }
        [Parameter] public bool AllowPaging { get; set; }
        [Parameter] public bool AllowSorting { get; set; }
        [Parameter] public bool AllowMultiSorting { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public bool AllowSelection { get; set; } = true;
        [Parameter] public bool AllowTextWrap { get; set; }
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowReordering { get; set; }
        [Parameter] public bool AllowGrouping { get; set; }
        [Parameter] public bool AllowExcelExport { get; set; }
        [Parameter] public bool AllowPdfExport { get; set; }
        [Parameter] public bool AllowRowDragAndDrop { get; set; }
        [Parameter] public bool AutoFitColumnsOnDataLoad { get; set; }
        [Parameter] public bool ShowColumnChooser { get; set; }
        [Parameter] public bool ShowColumnMenu { get; set; }
        [Parameter] public bool EnableAltRow { get; set; }
        [Parameter] public bool EnableHover { get; set; } = true;
        [Parameter] public bool EnableStickyHeader { get; set; }
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public bool EnableAdaptiveUI { get; set; }
        [Parameter] public bool EnablePersistence { get; set; }
        [Parameter] public bool EnableRtl { get; set; }
        [Parameter] public AdaptiveMode AdaptiveUIMode { get; set; }
        [Parameter] public RowDirection RowRenderingMode { get; set; }
        [Parameter] public ClipMode ClipMode { get; set; }
        [Parameter] public GridLine GridLines { get; set; }
        [Parameter] public int FrozenColumns { get; set; }
        [Parameter] public string Locale { get; set; }

        /// <summary>Other attributes (style, class, ...) go onto the grid's outer element.</summary>
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> HtmlAttributes { get; set; }

        GridParts IGridParent.Parts => Parts;

        internal GridParts Parts { get; } = new GridParts();

        private GridEvents<TValue> Events => Parts.Events as GridEvents<TValue>;

        private ISyncfusionStringLocalizer Localizer => Services?.GetService<ISyncfusionStringLocalizer>();

        private IJSRuntime JS => Services?.GetService<IJSRuntime>();

        /// <summary>The grid's filter settings; FilterSettings.Columns holds the filters in force.</summary>
        public GridFilterSettings FilterSettings => Parts.FilterSettings ?? defaultFilterSettings;

        public GridPageSettings PageSettings => Parts.PageSettings ?? defaultPageSettings;

        public GridEditSettings EditSettings => Parts.EditSettings ?? defaultEditSettings;

        /// <summary>The data manager placed inside the grid, if any.</summary>
        public DataManager DataManager => dataManager;

        /// <summary>The records shown on the current page.</summary>
        public IEnumerable<TValue> CurrentViewData => view;

        /// <summary>How many records match the current filters, over all pages.</summary>
        public int TotalItemCount => total;

        /// <summary>
        /// Each read builds a new list from the grid's columns, so adding to or removing from the
        /// returned list changes nothing in the grid. This differs from the Syncfusion grid, where
        /// Columns is also a parameter the page can set.
        /// </summary>
        public List<GridColumn> Columns => OrderedColumns().ToList();

        private bool IsRemote => dataManager != null;

        private string GridId => string.IsNullOrEmpty(ID) ? "Grid" : ID;

        private int PageSize
        {
            get
            {
                int size = chosenPageSize ?? PageSettings.PageSize;
                return size > 0 ? size : 12;
            }
        }

        private int PageCount => AllowPaging && chosenPageSize != 0 ? Math.Max(1, (int)Math.Ceiling(total / (double)PageSize)) : 1;

        private string Text(string key, string fallback) => Localizer.Text(key, fallback);

        /// <summary>Row state kept per record: the classes and styles that RowDataBound gave it, and whether its detail row is open.</summary>
        private sealed class RowState
        {
            public List<string> Classes { get; } = new List<string>();
            public List<string> Styles { get; } = new List<string>();
            public bool Bound { get; set; }
            public bool Expanded { get; set; }
        }

        private RowState StateOf(TValue record)
        {
            if (record == null)
            {
                return new RowState();
            }
            if (!rowStates.TryGetValue(record, out var state))
            {
                state = new RowState();
                rowStates[record] = state;
            }
            return state;
        }

        void IGridParent.PartChanged()
        {
            if (!rendered)
            {
                return;
            }
            _ = InvokeAsync(async () =>
            {
                if (!sortsApplied && Parts.SortColumns.Count > 0)
                {
                    ApplyInitialSorts();
                    await LoadAsync(false);
                }
                else if (!IsRemote)
                {
                    ComputeLocalView();
                }
                Rerender();
            });
        }

        public void SetDataManager(DataManager manager)
        {
            dataManager = manager;
        }

        public void DataManagerChanged()
        {
            if (rendered)
            {
                _ = InvokeAsync(async () =>
                {
                    await LoadAsync(true);
                    Rerender();
                });
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            if (!rendered)
            {
                return;
            }
            var query = QuerySignature();
            if (IsRemote)
            {
                if (query != lastQuery)
                {
                    await LoadAsync(true);
                }
                return;
            }
            if (!ReferenceEquals(DataSource, lastDataSource) || query != lastQuery)
            {
                await LoadAsync(!ReferenceEquals(DataSource, lastDataSource) && lastDataSource != null);
            }
            else
            {
                ComputeLocalView();
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                rendered = true;
                ApplyInitialSorts();
                await LoadAsync(false);
                if (Events?.Created.HasDelegate == true)
                {
                    await Events.Created.InvokeAsync(null);
                }
                Rerender();
            }
        }

        protected override bool ShouldRender() => !preventRender;

        /// <summary>Stops (true) or allows (false) the grid's re-rendering.</summary>
        public void PreventRender(bool preventRender = true)
        {
            this.preventRender = preventRender;
        }

        private void ApplyInitialSorts()
        {
            if (sortsApplied || Parts.SortColumns.Count == 0)
            {
                return;
            }
            sortsApplied = true;
            sorts.Clear();
            foreach (var column in Parts.SortColumns)
            {
                sorts.Add(new Sort { Name = column.Field, Direction = column.Direction == SortDirection.Descending ? "descending" : "ascending" });
            }
        }

        private string QuerySignature()
        {
            if (Query == null)
            {
                return string.Empty;
            }
            var request = Query.ApplyTo(new DataManagerRequest());
            return System.Text.Json.JsonSerializer.Serialize(new object[] { request.Where, request.Params, request.Search, request.Take, request.Skip });
        }

        /// <summary>The request for the current page, filters, search and sort order.</summary>
        private DataManagerRequest BuildRequest(bool paged)
        {
            var request = new DataManagerRequest
            {
                RequiresCounts = true,
                Sorted = sorts.Count > 0 ? sorts.ToList() : null,
                Where = FilterPredicates(),
            };
            if (!string.IsNullOrEmpty(searchText))
            {
                var settings = Parts.SearchSettings;
                var fields = settings?.Fields != null && settings.Fields.Length > 0
                    ? settings.Fields.ToList()
                    : OrderedColumns().Where(c => c.AllowSearching && !string.IsNullOrEmpty(c.Field) && c.IsShown).Select(c => c.Field).ToList();
                request.Search = new List<SearchFilter>
                {
                    new SearchFilter { Key = searchText, Fields = fields, Operator = (settings?.Operator ?? Operator.Contains).ToName(), IgnoreCase = settings?.IgnoreCase ?? true }
                };
            }
            Query?.ApplyTo(request);
            if (paged && AllowPaging && chosenPageSize != 0)
            {
                request.Skip = (currentPage - 1) * PageSize;
                request.Take = PageSize;
            }
            return request;
        }

        private List<WhereFilter> FilterPredicates()
        {
            var filters = FilterSettings.Columns;
            if (filters == null || filters.Count == 0)
            {
                return null;
            }
            var result = new List<WhereFilter>();
            foreach (var group in filters.Where(f => !string.IsNullOrEmpty(f.Field)).GroupBy(f => f.Field))
            {
                var parts = group.Select(f => new WhereFilter
                {
                    Field = f.Field,
                    Operator = f.Operator.ToName(),
                    value = f.Value,
                    IgnoreCase = !f.MatchCase,
                    Condition = f.Predicate
                }).ToList();
                if (parts.Count == 1)
                {
                    result.Add(parts[0]);
                }
                else
                {
                    bool any = parts.Skip(1).Any(p => string.Equals(p.Condition, "or", StringComparison.OrdinalIgnoreCase));
                    result.Add(any ? WhereFilter.Or(parts) : WhereFilter.And(parts));
                }
            }
            return result;
        }

        /// <summary>Reads the data again (from the DataManager or DataSource) and raises DataBound.</summary>
        private async Task LoadAsync(bool sourceChanged)
        {
            if (sourceChanged)
            {
                rowStates.Clear();
            }
            lastQuery = QuerySignature();
            lastDataSource = DataSource;
            if (IsRemote)
            {
                DataResult result;
                try
                {
                    result = await dataManager.ExecuteAsync(BuildRequest(true), typeof(TValue));
                }
                catch (Exception e) when (e is HttpRequestException || e is System.Text.Json.JsonException || e is InvalidOperationException)
                {
                    Console.WriteLine("Grid " + GridId + " could not read its data: " + e.Message);
                    result = new DataResult { Result = Array.Empty<object>(), Count = 0 };
                }
                view = (result.Result ?? Array.Empty<object>()).Cast<object>().Where(o => o is TValue).Cast<TValue>().ToList();
                total = result.Count;
                FollowEditedRow();
                if (AllowPaging && currentPage > PageCount)
                {
                    currentPage = PageCount;
                    await LoadAsync(false);
                    return;
                }
            }
            else
            {
                ComputeLocalView();
            }
            loaded = true;
            RaiseRowDataBound();
            if (Events?.DataBound.HasDelegate == true)
            {
                await Events.DataBound.InvokeAsync(null);
            }
        }

        /// <summary>The records the grid works on when it holds them itself.</summary>
        private IEnumerable<TValue> LocalRecords()
        {
            if (localCopy != null && ReferenceEquals(lastDataSource, DataSource))
            {
                return localCopy;
            }
            localCopy = null;
            return DataSource ?? Enumerable.Empty<TValue>();
        }

        /// <summary>Filters, searches, sorts and pages the DataSource in memory.</summary>
        private void ComputeLocalView()
        {
            var records = LocalRecords().Cast<object>();
            var request = BuildRequest(false);
            var result = DataOperations.Execute(records, request);
            var all = ArrangeRecords(result.Result.Cast<TValue>().ToList());
            total = all.Count;
            if (AllowPaging && currentPage > PageCount)
            {
                currentPage = PageCount;
            }
            if (currentPage < 1)
            {
                currentPage = 1;
            }
            view = AllowPaging && chosenPageSize != 0 ? all.Skip((currentPage - 1) * PageSize).Take(PageSize).ToList() : all;
            FollowEditedRow();
            RaiseRowDataBound();
        }

        /// <summary>Asks for a new render, from the renderer's thread or from outside it.</summary>
        private protected void Rerender()
        {
            _ = InvokeAsync(StateHasChanged);
        }

        /// <summary>Recomputes the rows from the records the grid holds and draws them again.</summary>
        private protected void Redraw()
        {
            if (!IsRemote)
            {
                ComputeLocalView();
            }
            StateHasChanged();
        }

        /// <summary>Puts the filtered and sorted records into the order they are shown in (a tree grid nests them).</summary>
        private protected virtual List<TValue> ArrangeRecords(List<TValue> records) => records;

        /// <summary>Raises RowDataBound once for each record that has not been bound yet.</summary>
        private void RaiseRowDataBound()
        {
            var handler = Events?.RowDataBound;
            if (handler == null || !handler.Value.HasDelegate)
            {
                return;
            }
            foreach (var record in view.ToList())
            {
                var state = StateOf(record);
                if (state.Bound)
                {
                    continue;
                }
                state.Bound = true;
                var args = new RowDataBoundEventArgs<TValue> { Data = record, Row = new RowDOM(state.Classes, state.Styles) };
                _ = handler.Value.InvokeAsync(args);
            }
        }

        public void Dispose()
        {
            rowStates.Clear();
        }
    }
}
