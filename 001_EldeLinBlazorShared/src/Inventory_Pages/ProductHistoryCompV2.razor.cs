/*
 * Displays a product's stock movement history in a Syncfusion grid, with totals and per-location
 * latest details fetched over HTTP. On start it loads two dictionaries, builds the toolbar from
 * one of them and reads the active company's date format and date range. Each time parameters are
 * set, the product is reopened by ProductId or by Sku: the Open overloads fetch totals, the latest
 * location details and the product's search record, then show the view. Toolbar clicks route to
 * filter clearing, refresh, draft toggling, order reversal or product search. Row actions open a
 * transaction details modal for known document types.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class ProductHistoryCompV2Base : ComponentBase
    {
        #region Parameters
        [CascadingParameter] public string ApiAddress { get; set; } = string.Empty;
        [Inject] public SharedAuthService SharedAuthService { get; set; }      
        [Inject]  public LanguageHelper languageHelper { get; set; } = default!;
        [Inject] public IDictionaryService _DictionaryService { get; set; } = default!;
        [Inject]  public HttpClientHelper httpClientHelper { get; set; } = default!;
        [Parameter] public bool ShowAsTab { get; set; } = false;
        [Parameter] public bool Showstock { get; set; } = false;
        [Parameter]
        public int? ProductId
        {
            set
            {
                // The early return means ProductIdChanged fires only on a real change, including
                // when Open or SaveSearchedProduct assign ProductId from inside the component. The
                // callback is started but not awaited.
                if (_ProductId == value) return;
                _ProductId = value;
                 ProductIdChanged.InvokeAsync(value);
            }
            get => _ProductId;
        }
        private int? _ProductId;
        [Parameter]  public EventCallback<int?> ProductIdChanged { get; set; }

        [Parameter] public bool IsMaster { get; set; }
        [Parameter]  public short? LocationId { get; set; }
        /// <summary>
        /// This is the location sent to the totals endpoint. Code paths that see a null LocationId
        /// replace it with 0, and Open does the same before loading totals.
        /// </summary>
        public short? LocationIdCheck { get; set; } = 0;
        [Parameter]  public string? Sku { get; set; }

        //PopUp

        [Parameter]
        public bool ShowAsPopUp { get; set; }

        [Parameter]
        public bool ShowPopUp
        {
            set
            {
                if (_ShowPopUp == value) return;
                // Like ProductId, this raises its Changed callback only when the value actually
                // differs, which supports two-way binding.
                _ShowPopUp = value;
                ShowPopUpChanged.InvokeAsync(value);
            }
            get => _ShowPopUp;
        }

        private bool _ShowPopUp;

        [Parameter]
        public EventCallback<bool> ShowPopUpChanged { get; set; }
        #endregion
        #region fields

        //products
        public bool Show { get; set; } = true;
        public DateTime Date { get; set; } = DateTime.Now;
        public bool IsDescending { get; set; } = true;
        public List<short> LocationsId { get; set; } = new();    //location selector
        public string Locations { get; set; } = string.Empty;           //location selector
        public bool IsAllLocation { get; set; } = true;          //location selector
        public List<object> Toolbaritems = new List<object>();         //  ToolBar
        public string DateFormat { get; set; } = string.Empty;
        private bool showGrnmodal { get; set; } = false;
        public int SearchType { get; set; }
        public bool ShowDraftEntries { get; set; }
        public bool IsLoc { get; set; } = false;
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public NewProductDto ProductDetails { get; set; } = new();
        public IEnumerable<ProductHistory> ProductHistoryDetails { get; set; } = null!;
        public IEnumerable<ProductHistory> latestDetails { get; set; } = new List<ProductHistory>();
        public ProductHistory TransferBalance { get; set; } = new();
        //grid refre
        public SfGrid<ProductHistory> Grid { get; set; } = default!; 
        //search modal
        public SearchProductComponent searchProductComponent { get; set; } = null!;
        public ProductForSearch productForSearch { get; set; } = null!;
        //transaction details modall
        public TransactionDetailsModal TransactionDetailsModal { get; set; } = default!;
        //totals
        public ProductHistoryTotalsView Totals { get; set; } = null!;
        public Dictionary<string, string> PODictionary { get; set; } = null!;
        public Dictionary<string, string> DocTypesDictionary { get; set; } = null!;     
        /// <summary>
        /// NavigateToEntry uses this list only to check whether a document type is known. For
        /// example, id 3 matches "GRNs", so the modal opens; an id not in the list opens nothing.
        /// </summary>
        public IEnumerable<DocTypeRetailRoute> DocTypesRoutes { get; set; } = new List<DocTypeRetailRoute>()
        {
            new DocTypeRetailRoute() { DocTypeId = 3, Route = "GRNs" },
            new DocTypeRetailRoute() { DocTypeId = 13, Route = "OpeningBalance" },
            new DocTypeRetailRoute() { DocTypeId = 4, Route = "DeliveryOrders" },
            new DocTypeRetailRoute() { DocTypeId = 14, Route = "Adjustments" },
            new DocTypeRetailRoute() { DocTypeId = 19, Route = "PurchaseReturn" },
            new DocTypeRetailRoute() { DocTypeId = 38, Route = "BillSettlement" },
            new DocTypeRetailRoute() { DocTypeId = 27, Route = "DeliveryNote" },
            new DocTypeRetailRoute() { DocTypeId = 30, Route = "SReturns" },
            new DocTypeRetailRoute() { DocTypeId = 44, Route = "PoSInvoices" },
            new DocTypeRetailRoute() { DocTypeId = 11, Route = "TransfersSend" },
            new DocTypeRetailRoute() { DocTypeId = 15, Route = "TransfersReceive" },
            new DocTypeRetailRoute() { DocTypeId = 12, Route = "TransfersReturn" },
            new DocTypeRetailRoute() { DocTypeId = 16, Route = "TransfersReturnRecieve" }
        };
        public class DocTypeRetailRoute
        {
            public byte DocTypeId { get; set; }

            public string Route { get; set; } = string.Empty;
        }

        #endregion
        #region crud

        protected override async Task OnInitializedAsync()
        {
            // Must finish before SetToolBarItems, because TranslateTxt reads PODictionary and
            // would fail while it is still null.
            PODictionary = await _DictionaryService.GetDictionary(4);
            DocTypesDictionary = await _DictionaryService.GetDictionary(170);
            SetToolBarItems();
            SetDateFormat();
            // A null LocationId becomes 0 here, so the first totals call has a location value.
            LocationIdCheck = LocationId;
            if (LocationIdCheck == null) LocationIdCheck = 0;

        }

        /// <summary>
        /// Runs on every parameter update. With LocationId 5, LocationIdCheck becomes 5; with null
        /// it stays null until Open resets it to 0. If both ProductId and Sku are set, the Sku
        /// overload runs last, so its latestDetails and productForSearch are the ones kept.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            LocationIdCheck = LocationId;
            if (ProductId.HasValue)
            {
                await Open(ProductId.Value, IsMaster, LocationId);
                await totals();
            }
            if (Sku != null)
            {
                await Open(Sku, LocationId);
            }
        }

        public async Task totals()
        {
            try
            {
                // Null values such as a missing Sku become empty query values. Any failure
                // propagates to the caller, because the catch only rethrows.
                var totals = await httpClientHelper.Get<ProductHistoryTotalsView>($"api/Grn/getTotalsProductHistoryBalance?productId={ProductId}&sku={Sku}&isMaster={IsMaster}&locationId={LocationIdCheck}", true);
                Totals = totals;
                StateHasChanged();
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetDateFormat()
        {
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            DateFrom = SharedAuthService.ActiveCompany.StartDate;
            DateTo = SharedAuthService.ActiveCompany.EndDate;
        }

        /// <summary>
        /// Logs the current location, refreshes the grid, reloads totals, re-renders, and then
        /// refreshes the grid again so it reflects the new header settings.
        /// </summary>
        public async Task apply() // applying change in header like company Settings
        {
            // Console output goes to the browser or server console, depending on the hosting
            // model.
            Console.WriteLine(LocationIdCheck.ToString() + "loc id");
            await InvokeAsync(StateHasChanged);
            await Refresh();
            await  totals();
            await InvokeAsync(StateHasChanged);
            await Refresh();
            StateHasChanged();

        }

        #endregion
        #region Toolbar and Menu

        public void SetToolBarItems()
        {
            var ContextItems = false;
            // The Change Product item is visible only when the component is shown neither as a
            // stock view nor as a tab.
            if (Showstock == true || ShowAsTab == true)
                ContextItems = false;
            else ContextItems = true;

            // The toolbar is built once, during initialization. The sort icon reflects
            // IsDescending as it was at that moment, and later changes to ShowAsTab or Showstock
            // do not rebuild it.
            Toolbaritems = new List<object>() {
                new ItemModel() { Text= "", Align = ItemAlign.Right , TooltipText = "Clear Filter", PrefixIcon = "e-icons e-filter-clear" , Id = "ClearFilter" , Visible = true },
                new ItemModel() { Text= "", Align = ItemAlign.Right , TooltipText = "Refresh", PrefixIcon = "e-icons e-refresh" , Id = "Refresh" , Visible = true },
                new ItemModel() { Text = "", Align = ItemAlign.Right, PrefixIcon= IsDescending == true?"e-icons e-sorting-2":"e-icons e-sorting-3" , Id = "ReverseOrder" , Visible = true},
                new ItemModel() { Text= TranslateTxt("Show Draft Entries") , Align = ItemAlign.Right , Id = "ShowDraftEntries" , Visible = true },
                new ItemModel() { Text= TranslateTxt("Change Product") , Align = ItemAlign.Center , Id = "ChangeProduct" , Visible = ContextItems },
                "ColumnChooser",
                "Search" };

        }

        #endregion
        #region Open Product 

        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            // A null id returns before any state changes, so nothing is loaded.
            if (!productId.HasValue) { return; }
            IsMaster = isMaster; ProductId = productId; LocationId = locationId;
            // Totals use LocationIdCheck, which is 0 when no location is given, whereas the
            // latest-detail query below sends LocationId itself, where null becomes an empty
            // value.
            if (LocationId == null)   // to bring Total First
                LocationIdCheck = 0;
            await totals();
            var resultlatestDetails = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);
            latestDetails = resultlatestDetails;
            // The product search record is loaded only for non-master products; see
            // SearchHandler2.
            await SearchHandler2(productId);
            Show = true;
            StateHasChanged();
        }

        public async Task Open(string Sku, short? locationId = null)
        {
            // This overload leaves ProductId untouched and does not reload totals. The latest
            // details are queried by Sku alone, so the location is not part of that request.
            IsMaster = false; LocationId = locationId;
            var resultlatestDetails = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?Sku={Sku}", true);
            latestDetails = resultlatestDetails;
            await SearchHandler2(Sku);
            Show = true;
            StateHasChanged();
        }

        #endregion
        #region on Clikc and others
        public async Task ClearFilter()
        {
            // Clears the location and reloads the latest details across all locations. It also
            // resets the draft toggle and removes the grid's filtering and sorting. Totals are not
            // reloaded here.
            LocationId = null;
            var result = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);
            latestDetails = result;
            ShowDraftEntries = false;
            await Grid.ClearFilteringAsync();
            await Grid.ClearSortingAsync();
        }
        public async Task ShowDraftEntriesFun()
        {
            // The grid reads ShowDraftEntries when it re-renders, so the flag takes effect on the
            // refresh below.
            ShowDraftEntries = !ShowDraftEntries;
            // this is to Fix error when setting columns not Visible in Term Like qty for exapmle
            await Grid.Refresh(); await Grid.Refresh();
        }
        public async Task ReverseOrder()
        {
            IsDescending = !IsDescending;
            // this is to Fix error when setting columns not Visible in Term Like qty for exapmle
            await Grid.Refresh(); await Grid.Refresh();
        }

        /// <summary>
        /// Returns CSS classes for a quantity cell: -2 gives "number negative-number", 3 gives
        /// "number positive-number", and 0 gives an empty string.
        /// </summary>
        public string ValidateQty(double qty)  // sync
        {
            if (qty < 0) return "number negative-number";
            if (qty > 0) return "number positive-number";
            return string.Empty;
        }


        public void NavigateToEntry(int headerId, byte docTypeId)
        {
            // Only document types listed in DocTypesRoutes open the modal; any other type returns
            // silently.
            var url = DocTypesRoutes.FirstOrDefault(x => x.DocTypeId == docTypeId)?.Route;
            if (url == null)
            {
                return;
            }
            ShowModal(headerId, docTypeId);
        }

        public void ShowModal(int headerId, byte docTypeId)
        {
            showGrnmodal = true;
            // Requires the TransactionDetailsModal reference to be rendered and assigned before
            // this is called.
            TransactionDetailsModal.OpenModal(headerId, docTypeId);
        }
        #endregion
        #region Search

        // when Search By selecting Product from list
        // setting values and opening popup
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            // Selecting a product clears the location and the master flag, so the product reopens
            // across all locations. Setting ProductId also raises ProductIdChanged.
            ProductId = SelectedProduct.Id;
            IsMaster = false;
            LocationId = null;
            // The null checks cover a search made before the grid reference exists.
            if (Grid != null)
                await Grid.Refresh();
            await Open(ProductId, IsMaster, LocationId);
            if (Grid != null)
                await Grid.Refresh();
            StateHasChanged();
        }

        public async Task ShowSearchModal()
        {
            await searchProductComponent.ShowModal();
        }


        public async Task SearchHandler2(int? productId)   // getting Product when selecting record from grid
        {
            // For master products, productForSearch keeps whatever value it held before.
            if (IsMaster == false)
            {
                var products = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"/api/Helper/SearchProduct?productId={productId}", true);
                // FirstOrDefault leaves productForSearch null when the search returns no rows.
                productForSearch = products.FirstOrDefault();
            }
        }

        public async Task SearchHandler2(string Sku)   // getting Product when selecting record from grid
        {
            var products = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"/api/Helper/SearchProduct?poductSku={Sku}", true);
            productForSearch = products.FirstOrDefault();

        }
        #endregion
        #region grid Events
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {


            // ClearFilter is tested separately from the else-if chain that follows. Because an
            // item Id matches at most one value, the chain adds nothing for that click.
            if (args.Item.Id == "ClearFilter")
            {
               await ClearFilter();
            }
            if (args.Item.Id == "Refresh")
            {
               await Refresh();
            }
            else if (args.Item.Id == "ShowDraftEntries")
                await ShowDraftEntriesFun();
            else if (args.Item.Id == "ChangeProduct")
                await ShowSearchModal();
            else if (args.Item.Id == "ReverseOrder")
                await ReverseOrder();
        }


        public void OnRowDataBound(RowDataBoundEventArgs<ProductHistory> args)
        {
            // Draft rows are shaded with a translucent grey so they stand apart from posted
            // entries.
            if (args.Data.IsDraft == true)
                args.Row.AddStyle(new string[] { "background-color: #565e6445 !important;" });
        }
        #endregion
        #region etc...

        public async Task Refresh()
        {
            // Unlike SaveSearchedProduct, this does not check Grid for null, so it needs the grid
            // to be rendered first.
            await Grid.Refresh();
        }

        public string TranslateTxt(string txt)
        {
            // Returns null for a key missing from the dictionary, so a toolbar item can end up
            // with no text.
            return PODictionary.GetValueOrDefault(txt);
        }
        #endregion
    }
}
