/*
 * Shows a product's stock history in a Syncfusion grid, with latest details per location fetched
 * from the Grn API through the injected HTTP helper. OnInitializedAsync loads two translation
 * dictionaries and then builds the toolbar, whose item texts are translated through PODictionary.
 * Loading starts either from parameters in OnParametersSetAsync or from a caller invoking an Open
 * overload. Open stores the product id, master flag and location, and ClearFilter later reuses
 * that state. ToolbarClickHandler routes toolbar clicks to handlers that flip ShowDraft or
 * IsDescending and then refresh the grid. NavigateToEntry opens the shared transaction modal for
 * document types that have a route.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.helper;
using Newtonsoft.Json;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services;
using System.Diagnostics.CodeAnalysis;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class AssetsProductHistoryCompBase : ComponentBase
    {
        private bool showGrnmodal { get; set; }

        [Inject]
        public HttpClientHelper httpClientHelper { get; set; }

        [Parameter]
        public int? ProductId { get; set; }

        [Parameter]
        public bool IsMaster { get; set; }

        [Parameter]
        public short? LocationId { get; set; }

        [Parameter]
        public string Sku { get; set; }

        /// <summary>
        /// Lookup keyed by the source text, filled in OnInitializedAsync and read by TranslateTxt;
        /// it stays null until that load finishes.
        /// </summary>
        public Dictionary<string, string> PODictionary { get; set; }

        public Dictionary<string, string> DocTypesDictionary { get; set; }

        [Inject]
        public IDictionaryService _DictionaryService { get; set; }

        [CascadingParameter] public string ApiAddress { get; set; } = string.Empty;

        public IEnumerable<AssetsProductHistory> ProductHistoryDetails { get; set; }

        /// <summary>
        /// Starts as an empty list so markup can enumerate it before the first fetch; Open,
        /// OpenWithSku and ClearFilter each replace it with the API result.
        /// </summary>
        public IEnumerable<AssetsProductHistory> latestDetails { get; set; } = new List<AssetsProductHistory>();
        /// <summary>
        /// Bound by the grid in markup. Only SaveSearchedProduct checks it for null, so the other
        /// methods that use it need the grid to have rendered.
        /// </summary>
        public SfGrid<AssetsProductHistory> Grid { get; set; }

        public int SearchType { get; set; }

        public NewProductDto ProductDetails { get; set; } = new NewProductDto();

        public SearchProductComponent searchProductComponent { get; set; }

        /// <summary>
        /// First match returned by SearchProduct for the current product, or null when nothing
        /// matches.
        /// </summary>
        public ProductForSearch productForSearch { get; set; }
        public bool ShowDraft { get; set; }

        public TransactionDetailsModal TransactionDetailsModal { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PODictionary = await _DictionaryService.GetDictionary(4);
            DocTypesDictionary = await _DictionaryService.GetDictionary(170);

            // Must run after the dictionaries load, because the toolbar texts go through
            // TranslateTxt.
            SetToolBarItems();

        }

        public void SetToolBarItems()
        {
            // Replaced as a whole each time. The ReverseOrder icon is picked from IsDescending
            // when this runs: e-sorting-2 while descending, which is the default, and e-sorting-3
            // otherwise. The Id strings must match those tested in ToolbarClickHandler, and the
            // two plain strings add the grid's built-in column chooser and search items.
            Toolbaritems = new List<object>()
            {
                new ItemModel()
                {
                    Text="",
                    Align = ItemAlign.Right,
                    TooltipText = "Clear Filter",
                    PrefixIcon = "e-icons e-filter-clear",
                    Id = "ClearFilter",
                    Visible = true
                },
                new ItemModel()
                {
                    Text="",
                    Align = ItemAlign.Right,
                    TooltipText = "Refresh",
                    PrefixIcon = "e-icons e-refresh",
                    Id = "Refresh",
                    Visible = true
                },
                new ItemModel()
                {
                    Text="",
                    Align = ItemAlign.Right,
                    PrefixIcon = IsDescending ? "e-icons e-sorting-2" : "e-icons e-sorting-3",
                    Id = "ReverseOrder",
                    Visible = true
                },
                new ItemModel()
                {
                    Text=TranslateTxt("Show Draft Entries"),
                    Align = ItemAlign.Right,
                    Id = "ShowDraftEntries",
                    Visible = true
                },
                new ItemModel()
                {
                    Text=TranslateTxt("Change Product"),
                    Align = ItemAlign.Left,
                    Id = "ChangeProduct",
                    Visible = true
                },
                "ColumnChooser",
                "Search"
            };
        }
        public List<object> Toolbaritems = new List<object>();

        /// <summary>
        /// Loads the full history for ProductId into ProductHistoryDetails; a null ProductId
        /// interpolates as an empty string, so the request still goes out with an empty productId.
        /// </summary>
        public async Task SearchHandler()
        {
            var url = $"/api/Grn/getProductHistory?productId={ProductId}";
            var result = await httpClientHelper.Get<IEnumerable<AssetsProductHistory>>(url, true);

            ProductHistoryDetails = result;
        }

        /// <summary>
        /// Returns early for a null id. Otherwise it stores the arguments for later reloads,
        /// fetches latest details, resolves the search entry, shows the view and requests a render.
        /// For example, (5, false, null) requests productId=5&amp;isMaster=False&amp;locationId=,
        /// since a bool formats as False and a null formats as empty.
        /// </summary>
        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            if (!productId.HasValue)
            {
                return;
            }

            IsMaster = isMaster;

            ProductId = productId;
            LocationId = locationId;

            latestDetails = await httpClientHelper.Get<IEnumerable<AssetsProductHistory>>
                ($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);

            await SearchHandler2(productId);

            Show = true;

            StateHasChanged();
        }

        /// <summary>
        /// Clears IsMaster and stores the location, but the request filters by SKU alone; ProductId
        /// is left as it was.
        /// </summary>
        public async Task Open(string Sku, short? locationId = null)
        {
            IsMaster = false;
            LocationId = locationId;

            latestDetails = await httpClientHelper.Get<IEnumerable<AssetsProductHistory>>
                ($"/api/Grn/getProductLocationsLatestDetail?Sku=" + Sku, true);

            await SearchHandler2(Sku);

            Show = true;

            StateHasChanged();
        }

        
        /// <summary>
        /// Runs on every parameter update. When both ProductId and Sku are set, both loads run in
        /// turn, and the SKU results replace the ones loaded by product id.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (ProductId.HasValue)
            {
                await Open(ProductId, IsMaster, LocationId);
            }
            if (Sku != null)
            {
                await Open(Sku, LocationId);
            }
        }

        /// <summary>
        /// Unlike Open(string), this stores the SKU but does not resolve productForSearch or
        /// request a render.
        /// </summary>
        public async Task OpenWithSku(string sku)
        {
            Sku = sku;
            latestDetails = await httpClientHelper.Get<IEnumerable<AssetsProductHistory>>
                ($"/api/Grn/getProductLocationsLatestDetail?sku=" + sku, true);

            Show = true;
        }

        public void Close()
        {
            Show = false;
        }

        /// <summary>
        /// Defaults to true, so the view is visible before any Open call; Close hides it.
        /// </summary>
        public bool Show { get; set; } = true;

        /// <summary>
        /// Resets the location filter and reloads latest details for the current product, then
        /// clears the grid's own filters and sorting. ShowDraft is reset but the
        /// grid is not refreshed here.
        /// </summary>
        public async Task ClearFilter()
        {
            // Cleared before the request, so for product 5 the URL ends in locationId= with no
            // value.
            LocationId = null;
            latestDetails = await httpClientHelper.Get<IEnumerable<AssetsProductHistory>>
                ($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);

            ShowDraft = false;

            await Grid.ClearFilteringAsync();
            await Grid.ClearSortingAsync();
        }

        public async Task ShowDraftEntries()
        {
            ShowDraft = !ShowDraft;
            await Grid.Refresh();
            await Grid.Refresh(); //needed to work
        }

        /// <summary>
        /// Defaults to true to match the descending icon chosen when the toolbar is first built.
        /// </summary>
        public bool IsDescending { get; set; } = true;
        public async Task ReverseOrder()
        {
            IsDescending = !IsDescending;
            await Grid.Refresh();
            await Grid.Refresh(); //needed to work
        }

        public async Task FilterByLocationId(short locationId)
        {
            // Applies an equality filter on the grid's LocationId column; the LocationId property
            // and latestDetails are left unchanged.
            await Grid.FilterByColumnAsync("LocationId", "equal", locationId);
            StateHasChanged();
        }

        /// <summary>
        /// Maps a quantity's sign to CSS classes: -2 gives the negative class, 3 gives the positive
        /// class, and 0 gives an empty string.
        /// </summary>
        public string ValidateQty(double qty)
        {
            if (qty < 0)
            {
                return "number negative-number";
            }
            else if (qty > 0)
            {
                return "number positive-number";
            }

            return string.Empty;
        }

        public class DocTypeRetailRoute
        {
            public byte DocTypeId { get; set; }
            public string Route { get; set; } = string.Empty;
        }
        /// <summary>
        /// Document type ids accepted by NavigateToEntry; an id not listed here opens nothing.
        /// </summary>
        public IEnumerable<DocTypeRetailRoute> DocTypesRoutes { get; set; } = new List<DocTypeRetailRoute>()
        {
            new DocTypeRetailRoute() { DocTypeId=3, Route="GRNs" },
            new DocTypeRetailRoute() { DocTypeId=13, Route="OpeningBalance" },
            new DocTypeRetailRoute() { DocTypeId=4, Route="DeliveryOrders" },
            new DocTypeRetailRoute() { DocTypeId=14, Route="Adjustments" },
            new DocTypeRetailRoute() { DocTypeId=19, Route="PurchaseReturn" },
            new DocTypeRetailRoute() { DocTypeId=38, Route="BillSettlement" },
            new DocTypeRetailRoute() { DocTypeId=27, Route="DeliveryNote" },
            new DocTypeRetailRoute() { DocTypeId=30, Route="SReturns" },
            new DocTypeRetailRoute() { DocTypeId=44, Route="PoSInvoices" },
            new DocTypeRetailRoute() { DocTypeId=11, Route="TransfersSend" },
            new DocTypeRetailRoute() { DocTypeId=15, Route="TransfersReceive" },
            new DocTypeRetailRoute() { DocTypeId=12, Route="TransfersReturn" },
            new DocTypeRetailRoute() { DocTypeId=16, Route="TransfersReturnRecieve" },
        };

        

        public void NavigateToEntry(int headerId, byte docTypeId)
        {
            // For an unknown id FirstOrDefault yields null and the null-conditional keeps the
            // check from throwing. For example, docTypeId 3 finds GRNs and opens the modal, while
            // 99 returns without doing anything.
            var FindDocRoute = DocTypesRoutes.FirstOrDefault(x => x.DocTypeId == docTypeId);
            if (FindDocRoute?.Route == null)
            {
                return;
            }
            
            ShowModal(headerId, docTypeId);

        }

        public void ShowModal(int headerId, byte docTypeId)
        {
            showGrnmodal = true;
            // Needs TransactionDetailsModal to have been bound by the rendered markup.
            TransactionDetailsModal.OpenModal(headerId, docTypeId);
        }

        public async Task<object> ReCheckStockCalculation()
        {

            var response = await httpClientHelper.Update<object>($"api/Grn/ReCheckStockCalculation?productId={140461}&startDate={DateTime.Now}&endDate={DateTime.Now}&locationId={1}", true);
            await Grid.Refresh();

            return response;
        }

        /// <summary>
        /// Switches to the chosen product as a non-master view across all locations. Grid can still
        /// be null if it has not rendered yet, hence the checks around both refreshes.
        /// </summary>
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            ProductId = SelectedProduct.Id;
            IsMaster = false;
            LocationId = null; 

            if (Grid != null)
            {
                await Grid.Refresh();
            }

            await Open(ProductId, IsMaster, LocationId);

            if (Grid != null)
            {
                await Grid.Refresh(); //needed to work
            }

            StateHasChanged();
        }

        public async Task ShowSearchModal()
        {
            await searchProductComponent.ShowModal();
        }

        /// <summary>
        /// Master products skip the lookup, so productForSearch keeps its previous value.
        /// </summary>
        public async Task SearchHandler2(int? productId)
        {
            if (!IsMaster)
            {
                var search = await httpClientHelper.Get<IEnumerable<ProductForSearch>>
               ($"/api/Helper/SearchProduct?productId={productId}", true);
                productForSearch = search.FirstOrDefault();
            }
        }
        /// <summary>
        /// FirstOrDefault leaves productForSearch null when no product matches the SKU.
        /// </summary>
        public async Task SearchHandler2(string Sku)
        {
            var FoundProducts = await httpClientHelper.Get<IEnumerable<ProductForSearch>>
                ($"/api/Helper/SearchProduct?poductSku=" + Sku, true);
            productForSearch = FoundProducts.FirstOrDefault();
        }

        

        /// <summary>
        /// True while the grid has at least one column filter, for example after
        /// FilterByLocationId.
        /// </summary>
        public bool IsFiltering()
        {
            return Grid.FilterSettings.Columns.Count() > 0 ? true : false;
        }

        /// <summary>
        /// ClearFilter is tested outside the else-if chain. Its id matches none of the other
        /// branches, so each click still runs only one handler.
        /// </summary>
        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.Id == "ClearFilter")
            {
                await ClearFilter();
            }
            if (args.Item.Id == "Refresh")
            {
                await Refresh();
            }
            else if (args.Item.Id == "ShowDraftEntries")
            {
                await ShowDraftEntries();
            }
            else if (args.Item.Id == "ChangeProduct")
            {
                await ShowSearchModal();
            }
            else if (args.Item.Id == "ReverseOrder")
            {
                await ReverseOrder();
            }
        }
        public async Task Refresh()
        {
            await Grid.Refresh();
        }

        /// <summary>
        /// Shades draft rows with an inline background style; other rows keep the grid's default
        /// styling.
        /// </summary>
        public void OnRowDataBound(RowDataBoundEventArgs<AssetsProductHistory> args)
        {
            if (args.Data.IsDraft)
            {
                args.Row.AddStyle(new string[] { $"background-color: #565e6445 !important;" });
            }
        }
        /// <summary>
        /// Returns null when the text has no entry, so the toolbar item shows no text. PODictionary
        /// must already be loaded, which OnInitializedAsync ensures before it builds the toolbar.
        /// </summary>
        public string TranslateTxt(string txt)
        {
            return PODictionary.GetValueOrDefault(txt);
        }

    }
}
