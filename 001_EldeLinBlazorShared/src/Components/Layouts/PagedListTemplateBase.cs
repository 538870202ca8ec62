/*
 * Base component for grid-based list screens with two loading modes. With AllowPagination, the
 * grid pulls its own data and Search only rebuilds GridQuery. In infinite-scroll mode, GetBills
 * calls GetItems with the shared Params and appends each page to Items, and GetNextSet advances
 * Params.PageNumber while metaData reports a next page. A version counter stops late responses
 * from an older search being appended. It also reloads the language dictionary when ScreenId
 * changes, confirms deletes started from the grid's command column, and replaces grid filtering
 * for columns named by CustomFilters' properties.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public class PagedListTemplateBase<TValue> : ComponentBase
    {
        [Inject] public helper.LanguageHelper languageHelper { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Parameter] public RenderFragment<Dictionary<string, string>> PlGridColumns { get; set; }
        [Parameter] public RenderFragment<Dictionary<string, string>> PlGridAggregates { get; set; }
        [Parameter] public RenderFragment GridSettings { get; set; }
        [Parameter] public RenderFragment<Dictionary<string, string>> BottomRight { get; set; }
        [Inject] public NavigationManager navManager { get; set; }
        [Parameter] public string Title { get; set; } = string.Empty;
        [Parameter] public EventCallback<TValue> OnDelete { get; set; }
        [Inject] public ConfirmationService confirmationService { get; set; }
        /// <summary>
        /// Receives the same Params instance every time, so page number and search text set here
        /// are what the caller sees. The returned MetaData.HasNext gates GetNextSet.
        /// </summary>
        [Parameter] public Func<PaginationParams, Task<PagedList<TValue>>>  GetItems { get; set; }
        [Parameter] public string Route { get; set; } = string.Empty;
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        [Parameter] public int ScreenId { get; set; } = 0;
        /// <summary>
        /// Starts null, so the first OnParametersSetAsync always loads a dictionary, even when
        /// ScreenId is 0.
        /// </summary>
        private int? PrevScreenId { get; set; }
        [Parameter] public bool AllowPagination { get; set; } = false;
        [Parameter] public bool AllowDeleting { get; set; }
        [Parameter] public bool AllowInfiniteScroll { get; set; } = true;
        /// <summary>
        /// Starts at page 1 with 30 rows. It is mutated in place by Search, GetNextSet and the
        /// failure path in GetBills.
        /// </summary>
        public PaginationParams Params { get; set; } = new() { PageNumber = 1, PageSize = 30};
        public List<TValue> Items { get; set; }
        public MetaData metaData { get; set; } = new MetaData();
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public SfGrid<TValue> Grid { get; set; }
        public Dictionary<string, string> Perms { get; set; }
        [Parameter] public string DataRoute { get; set; } = string.Empty;
        [Parameter] public object CustomFilters { get; set; } = new();
        [Inject] public helper.LanguageHelper _languageHelper { get; set; }
        [CascadingParameter] public Error Error { get; set; } = new Error();
        protected override async Task OnInitializedAsync()
        {
            // Only infinite-scroll mode preloads here; in pagination mode the grid fetches rows
            // through its own query.
            if (AllowInfiniteScroll && !AllowPagination)
            {
                await GetBills();
            }
        }
        public async Task Search()
        {
            if (AllowPagination)
            {
                // A new Query each time means only the current searchString parameter is sent.
                // Grid must already be rendered for Refresh.
                GridQuery = new Query();
                GridQuery = GridQuery.AddParams("searchString", Params.SearchString);
                await Grid.Refresh();
            }
            else if(AllowInfiniteScroll)
            {
                // Resets to page 1 with an empty list. Bumping fetchVersion makes any GetBills
                // still awaiting the previous search discard its response instead of mixing it
                // into the new results.
                Params.PageNumber = 1;
                Items = new List<TValue>();
                fetchVersion++;
                await GetBills();
            }
        }
        protected override async Task OnParametersSetAsync()
        {
            // Parent re-renders with an unchanged ScreenId skip the dictionary fetch.
            if(PrevScreenId == ScreenId)
            {
                return;
            }
            langDictionary = await dictionaryService.GetDictionary(ScreenId);
            PrevScreenId = ScreenId;
        }
        public TValue ItemToDelete { get; set; }
        public async Task ConfirmDelete()
        {
            try
            {
                await OnDelete.InvokeAsync(ItemToDelete);
                // The grid is refreshed only after OnDelete finishes. Any exception from either
                // step is passed to Error with the current text direction.
                await Grid.Refresh();
            }
            catch (HttpRequestException ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        public void OnCommandClicked(CommandClickEventArgs<TValue> args)
        {
            // The delete command is recognised only by this exact icon class string, and every
            // other command keeps the grid's default handling. Cancelling stops the grid's own
            // action, and the stored row is deleted later by ConfirmDelete if the user confirms.
            if (args.CommandColumn.ButtonOption.IconCss == "e-icons e-delete colorRed")
            {
                args.Cancel = true;
                ItemToDelete = args.RowData;
                string confirmationText = "Are you sure you want to delete the entry";
                confirmationService.ShowConfirmation(ConfirmDelete, confirmationText);
            }
        }

        public async Task GetNextSet()
        {
            if (!metaData.HasNext)
            {
                return;
            }
            // For example, page 2 becomes 3 before the fetch. If page 3 fails, GetBills sets it
            // back to 2, so the next call requests 3 again.
            Params.PageNumber++;
            await GetBills();
        }
        private int fetchVersion;

        public async Task GetBills()
        {
            try
            {
                // Captures the counter before awaiting. If a Search runs meanwhile (say version 0
                // becomes 1), this response is dropped.
                var version = fetchVersion;
                var response = await GetItems(Params);
                if (version != fetchVersion)
                    return;
                // Items is null until the first successful load.
                if(Items == null)
                {
                    Items = new List<TValue>();
                }
                Items.AddRange(response.List);
                metaData = response.MetaData;
                // Grid can be null when data arrives before the first render.
                if (Grid != null)
                {
                    await Grid.Refresh();
                }
            }
            catch (Exception ex)
            {
                // The page was not loaded, so the next request asks for it again.
                if (Params.PageNumber > 1)
                    Params.PageNumber--;
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public void ViewBill(RecordDoubleClickEventArgs<TValue> args)
        {
            if (!string.IsNullOrEmpty(Route))
            {
                // Reads a public property named Id from the row by reflection. For example, Route
                // "/bills" with Id 42 navigates to "/bills/42".
                navManager.NavigateTo($"{Route}/{args.RowData.GetType().GetProperty("Id").GetValue(@args.RowData)}");
            }
        }
        /// <summary>
        /// Returns a new one-item list on each read, offering only an equality operator labelled by
        /// language.
        /// </summary>
        public List<object> CustomIDOperator
        {
            get
            {
                return new List<object>
                {
                    new TransactionHeadersParentComponentBase.Operators
                    {
                        Text = languageHelper.IsRTL == true ? "يساوي" : "Equal",
                        Value = "equal"
                    }
                };
            }
        }
        public Query GridQuery { get; set; }
        
        public async Task ClearFiltering()
        {
            await Grid.ClearFilteringAsync();
        }
        private async Task CreateNewFilter(object value, ActionEventArgs<TValue> args)
        {
            // Cancels the grid's own filtering and adds a single filter for this column in its
            // place.
            args.Cancel = true;
            if (Grid.FilterSettings.Columns == null)
            {
                Grid.FilterSettings.Columns = new List<GridFilterColumn>();
            }
            if (Grid.FilterSettings.Columns.Count > 0)
            {
                // Removes any earlier filter on the same field, so each column holds at most one.
                Grid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);
            }
            var col = (await Grid.GetColumnsAsync()).FirstOrDefault(x => x.Field == args.CurrentFilteringColumn);
            // An empty Uid is used when no matching column is found.
            string uid = col?.Uid ?? "";
            Operator op = Operator.Equal;
            // Date values are moved forward one day and keep the operator the user picked. Other
            // values always use Equal.
            if (value is DateTime || value is DateTime?)
            {
                value = ((DateTime)value).AddDays(1);
                op = args.CurrentFilterObject.Operator;
            }
            Grid.FilterSettings.Columns.Add(new GridFilterColumn
            {
                Field = args.CurrentFilteringColumn,
                Operator = op,
                Predicate = "and",
                Value = value,
                Uid = uid
            });
            await Grid.Refresh();
        }

        private async Task FilterGrid(ActionEventArgs<TValue> args)
        {
            var props = CustomFilters.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in props)
            {
                var value = propertyInfo.GetValue(CustomFilters);
                // Only the CustomFilters property whose name matches the filtering column produces
                // a filter. Its value comes from CustomFilters, not from the grid's filter input.
                if (propertyInfo.Name.Equals(args.CurrentFilteringColumn))
                {
                    await CreateNewFilter(value, args);
                }
            }

        }

        public async Task OnActionBeginHandler(ActionEventArgs<TValue> args)
        {
            var props = CustomFilters.GetType().GetProperties();
            // Limits the operator menu to Equal for columns backed by a CustomFilters property
            // whose current value is not a DateTime. Date columns keep the grid's default
            // operators.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.FilterBeforeOpen && props.Any(v => v.Name.Equals(args.ColumnName)) && !(CustomFilters.GetType().GetProperty(args.ColumnName).GetValue(CustomFilters) is DateTime))
            {
                args.FilterOperators = CustomIDOperator;
            }
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
            {
               // Every filtering request goes through FilterGrid. Columns with no matching
               // CustomFilters property get no replacement filter here.
               await FilterGrid(args);
            }
        }

    }
}
