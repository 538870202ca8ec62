/*
 * Drives a Blazor page that lists product operation requests in a Syncfusion grid, with one tab
 * per request type. On initialization it loads a translation dictionary and a policy whose batch
 * size sets the grid page size, then sets RenderPage. RequestsQuery carries the RequestType
 * condition to the grid, and TabChanged and OnSearch rebuild it from the current TabIndex.
 * OnActionBegin intercepts grid filtering on two columns and sends it through CreateNewFilter,
 * which replaces the grid's own filter with values taken from GridFilters.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductOps
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ProductOperationRequests")]
    public partial class ProductOperationRequest
    {
        [Inject]
        public IProductOperationsService ProductOperationsService { get; set; }

        [Inject]
        public Services.Contracts.IDictionaryService Dictionary { get; set; }
        [Inject]
        public IPolicySetupService PolicyService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();


        /// <summary>
        /// Starts on request type 1, matching the initial TabIndex, so the first tab shows data
        /// before any tab change.
        /// </summary>
        public Query RequestsQuery { get; set; } = new Query().Where("RequestType", "equal", 1, false, false);
        public double PageSize { get; set; } = 10d;
        public bool RenderPage { get; set; }
        /// <summary>
        /// One-based request type of the selected tab, while the tab control reports a zero-based
        /// index.
        /// </summary>
        public int TabIndex = 1;
        /// <summary>
        /// Holds the values bound to the custom filter inputs, and OnActionBegin reads these
        /// instead of the grid's own filter value.
        /// </summary>
        public RequestFilterColumns GridFilters { get; set; } = new RequestFilterColumns();
        public SfGrid<ProductOperationRequestVM> RequestsGrid { get; set; } = new SfGrid<ProductOperationRequestVM>();

        /// <summary>
        /// Looks up a label in PDictionary, and a missing key yields null.
        /// </summary>
        public string TranslateTxt(String Txt)
        {            
            return PDictionary.GetValueOrDefault(Txt);
        }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                PDictionary = await Dictionary.GetDictionary(3374);
                var policy = await PolicyService.getSinglePolicyV2(5);
                // A null batch size falls back to ten rows per page.
                PageSize = policy.BatchSize ?? 10;                

                Console.WriteLine(TabIndex);
                RenderPage = true;
            }
            catch (System.Exception)
            {

                throw;
            }
        }
        public async void TabChanged(int tabIndex)
        {
            // Converts the zero-based tab index to a request type, so tab 0 gives type 1 and tab 2
            // gives type 3.
            TabIndex = tabIndex + 1;

            Console.WriteLine(tabIndex);
            Console.WriteLine(TabIndex);

            RequestsQuery = new Query().Where("RequestType", "equal", TabIndex, false, false);
            
            StateHasChanged();
            await RequestsGrid.Refresh();
        }

        public void OnSearch(string searchString)
        {
            // Keeps the current tab's type condition so a search stays within one request type,
            // and passes the search text as an extra parameter to the data source.
            RequestsQuery = new Query()
            .Where("RequestType", "equal", TabIndex, false, false)
            .AddParams("searchString", searchString);

            StateHasChanged();
        }

        public void GoToDetailsPage(RecordDoubleClickEventArgs<ProductOperationRequestVM> args) 
        {
            NavigationManager.NavigateTo($"ProductOperationRequestDetail/{args.RowData.Id}");
        }
        public async Task OnActionBegin(ActionEventArgs<ProductOperationRequestVM> args)
        {
            // Only filtering actions are handled here, and paging, sorting and other actions pass
            // through unchanged.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering)
            {
                switch (args.CurrentFilteringColumn)
                {
                    case ("RequestStatus"):
                        await CreateNewFilter(GridFilters.RequestStatus, args);
                        break;

                    case ("RequestDate"):
                        // The chosen date is moved one day ahead and sent with the operator the
                        // user picked, while RequestStatus always falls back to Equal.
                        await CreateNewFilter(GridFilters.RequestDate.AddDays(1), args, args.CurrentFilterObject.Operator);
                        break;

                    default:
                        break;
                }               

            }
        }

        private async Task CreateNewFilter(object value, ActionEventArgs<ProductOperationRequestVM> args
                                            , Operator? @operator = null, bool ClearFilter = true)
        {
            Console.WriteLine("Filtering");
            // Cancelling stops the grid from applying its own filter, so only the column built
            // below takes effect.
            args.Cancel = true;
            if (@operator is null)
                @operator = Operator.Equal;

            if (RequestsGrid.FilterSettings.Columns == null)
            {
                RequestsGrid.FilterSettings.Columns = new List<GridFilterColumn>();
            }
            // With ClearFilter true, any earlier filter on the same field is removed, so filtering
            // again replaces the old condition instead of joining it with the and predicate.
            if (RequestsGrid.FilterSettings.Columns.Count > 0 && ClearFilter)
            {
                RequestsGrid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);
            }

            // The column's Uid ties the filter to the grid column, and a field with no matching
            // column gives an empty Uid.
            var uid = (await RequestsGrid.GetColumnsAsync()).FirstOrDefault(x => x.Field == args.CurrentFilteringColumn)?.Uid ?? "";

            RequestsGrid.FilterSettings.Columns.Add(new GridFilterColumn()
            {
                Field = args.CurrentFilteringColumn,
                Operator = @operator.Value,
                Predicate = "and",
                Value = value,
                Uid = uid
            });

            // Refresh reloads the grid so the new filter columns are applied.
            await RequestsGrid.Refresh();
        }

        public class RequestFilterColumns 
        {
            public byte RequestStatus { get; set; } = new();

            public DateTime RequestDate { get; set; } = DateTime.Now;
        }
    }
}
