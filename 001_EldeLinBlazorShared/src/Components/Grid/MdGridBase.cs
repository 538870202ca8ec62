/*
 * Base for a Syncfusion grid component that loads rows in one of two modes. With pagination on, a
 * search becomes a query parameter on GridQuery and the grid is refreshed. With infinite scroll on
 * and pagination off, pages come from the GetItems callback and are appended to Items, and the
 * last page's metaData decides whether GetNextSet fetches more. A changed SearchString restarts
 * from page 1 and bumps fetchVersion so that older in-flight results are dropped. Row clicks
 * navigate by the row's Id, and OnActionBeginHandler redirects filtering on CustomFilters columns.
 */
using System.Reflection;

using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Shared;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Components.Grid
{
    public class MdGridBase<TValue> : ComponentBase
    {
        [Inject]
        public NavigationManager navManager { get; set; }

        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        [Parameter]
        public RenderFragment MdGridColumns { get; set; }

        [Parameter]
        public RenderFragment MdAggregate { get; set; }

        [Parameter]
        public bool AllowPagination { get; set; }

        [Parameter]
        public bool AllowInfiniteScroll { get; set; } = true;

        [Parameter]
        public Func<PaginationParams, Task<PagedList<TValue>>> GetItems { get; set; }

        [Parameter]
        public string Route { get; set; } = string.Empty;

        [Parameter]
        public string SearchString { get; set; } = string.Empty;

        [Parameter]
        public RenderFragment ToolbarTemplate { get; set; }
        /// <summary>
        /// Remembers the last searched text so a search runs only when SearchString actually
        /// changes, not on every parent re-render; with the default empty SearchString no search
        /// runs on first render.
        /// </summary>
        private string PrevSearchString { get; set; } = string.Empty;

        //All the Actual data that needs to be displayed is stored here
        public List<TValue> Items { get; set; }

        public SfGrid<TValue> Grid { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Only the infinite-scroll mode loads the first page here; in pagination mode nothing
            // is fetched at initialization.
            if (AllowInfiniteScroll && !AllowPagination)
            {
                await GetBills();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            if (PrevSearchString != SearchString)
            {
                PrevSearchString = SearchString;
                await Search();
            }
        }

        public async Task Search()
        {
            if (AllowPagination)
            {
                GridQuery = new Query().AddParams("searchString", SearchString);
                if (Grid != null)
                    await Grid.Refresh();
            }
            else if (AllowInfiniteScroll)
            {
                Params.SearchString = SearchString;

                Params.PageNumber = 1;
                Items = new List<TValue>();
                // Any GetBills call still awaiting an older request sees a different version and
                // discards its page, so results of the previous search never land in the fresh
                // list.
                fetchVersion++;
                await GetBills();
            }

        }

        public PaginationParams Params { get; set; } = new PaginationParams()
        {
            PageNumber = 1,
            PageSize = 30
        };

        public MetaData metaData { get; set; } = new MetaData();

        /// <summary>
        /// Does nothing once the last fetched page reports no next page; otherwise moves to the
        /// following page, e.g. page 1 with HasNext true requests page 2, and appends its rows.
        /// </summary>
        public async Task GetNextSet()
        {
            if (!metaData.HasNext)
                return;

            Params.PageNumber = ++Params.PageNumber;
            await GetBills();
        }

        private int fetchVersion;

        /// <summary>
        /// Captures the version before awaiting the fetch and drops the result if a search started
        /// meanwhile; otherwise appends the page to Items, keeps its metadata for GetNextSet and
        /// refreshes the grid if it exists.
        /// </summary>
        public async Task GetBills()
        {
            try
            {
                var version = fetchVersion;
                var bills = await GetItems(Params);
                if (version != fetchVersion)
                    return;

                if (Items == null)
                    Items = new List<TValue>();

                // Rows are appended, not replaced, so Items grows page by page until Search swaps
                // in a new list.
                Items.AddRange(bills.List);

                metaData = bills.MetaData;

                if (Grid != null)
                    await Grid.Refresh();
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex);

                // The page was not loaded, so the next request asks for it again.
                if (Params.PageNumber > 1)
                    Params.PageNumber--;
            }
        }

        public void ViewBill(RecordClickEventArgs<TValue> args)
        {
            if (!string.IsNullOrEmpty(Route))
            {
                // Reads the Id property by reflection from the row's runtime type, e.g. Route
                // "bills" and Id 42 give "bills/42"; a row type without an Id property fails here.
                navManager.NavigateTo($"{Route}/{args.RowData.GetType().GetProperty("Id").GetValue(args.RowData)}");
            }
        }

        [Parameter]
        public string DataRoute { get; set; } = string.Empty;
        public Query GridQuery { get; set; }

        #region Grid Custom Filter

        [Parameter]
        public object CustomFilters { get; set; } = new object();

        /// <summary>
        /// Only Equal is offered, and only for custom-filter columns whose value is not a DateTime.
        /// </summary>
        public List<object> CustomIDOperator = new List<object>()
        {
            new TransactionHeadersParentComponentBase.Operators()
                {
                    Text = "Equal",
                    Value = "equal"
                }
        };

        /// <summary>
        /// Cancels the grid's own filtering, drops any existing filter on the same column so only
        /// one remains, and adds a filter built from the CustomFilters value before refreshing.
        /// </summary>
        private async Task CreateNewFilter(object value, ActionEventArgs<TValue> args)
        {
            args.Cancel = true;

            if (Grid.FilterSettings.Columns == null)
                Grid.FilterSettings.Columns = new List<GridFilterColumn>();

            if (Grid.FilterSettings.Columns.Count > 0)
                Grid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);

            // Falls back to an empty Uid when the grid has no column with this field.
            string uid = (await Grid.GetColumns())?.FirstOrDefault(x => x.Field == args.CurrentFilteringColumn)?.Uid ?? "";
            var oper = Operator.Equal;
            // A DateTime is moved one day later and keeps the operator the user chose, e.g.
            // midnight of one day becomes midnight of the next; every other value is filtered with
            // Equal.
            if (value is DateTime val)
            {
                value = val.AddDays(1);
                oper = args.CurrentFilterObject.Operator;
            }

            Grid.FilterSettings.Columns.Add(new GridFilterColumn()
            {
                Field = args.CurrentFilteringColumn,
                Operator = oper,
                Predicate = "and",
                Value = value,
                Uid = uid
            });
            await Grid.Refresh();
        }

        /// <summary>
        /// Matches the filtering column to a CustomFilters property by exact name and passes its
        /// current value on; when no property matches, the arguments are not cancelled and the grid
        /// filters normally.
        /// </summary>
        private async Task FilterGrid(ActionEventArgs<TValue> args)
        {
            Console.WriteLine("Object properties:");
            foreach (PropertyInfo property in CustomFilters.GetType().GetProperties())
            {

                object value = property.GetValue(CustomFilters, null);
                if (property.Name.Equals(args.CurrentFilteringColumn))
                {
                    await CreateNewFilter(value, args);
                }
            }
        }

        public async Task OnActionBeginHandler(ActionEventArgs<TValue> args)
        {
            var props = CustomFilters.GetType().GetProperties();

            // The Any check comes first so GetProperty only runs for a column that exists on
            // CustomFilters; a null value also counts as not a DateTime.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.BeforeFilterMenuOpen && props.Any(v => v.Name.Equals(args.ColumnName)) && CustomFilters.GetType().GetProperty(args.ColumnName).GetValue(CustomFilters) is not DateTime)
            {
                args.FilterOperators = CustomIDOperator;
            }

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
            {
                await FilterGrid(args);
            }
        }
        #endregion

    }
}
