/*
 * Backs a product history view. It loads the latest per-location details and the product's search
 * record for a product id or SKU, shows history rows in a Syncfusion grid, and opens a transaction
 * details modal for a chosen row. Parameters drive loading through OnParametersSetAsync. Toolbar
 * clicks go through ToolbarClickHandler to filter, sort-order, draft and refresh actions, which
 * change shared flags and then refresh the grid. OnInitializedAsync must load PODictionary before
 * SetToolBarItems runs, because the toolbar captions are translated through it.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class ProductHistoryCompBase : ComponentBase
    {
        public NewProductDto ProductDetails { get; set; } = new NewProductDto();

        [CascadingParameter] public string ApiAddress { get; set; } = string.Empty;
        /// <summary>
        /// Filled by each Open overload, OpenWithSku and ClearFilter from the latest-details
        /// endpoint; each call replaces the whole sequence.
        /// </summary>
        public IEnumerable<ProductHistory> latestDetails { get; set; } = new List<ProductHistory>();
        public bool Show { get; set; } = true;
        public bool IsDescending { get; set; } = true;
        [Parameter] public bool IsMaster { get; set; }
        [Parameter] public string? Sku { get; set; }
        public Dictionary<string, string> PODictionary { get; set; }
        public Dictionary<string, string> DocTypesDictionary { get; set; }
        [Inject] public IDictionaryService _DictionaryService { get; set; }
        public List<object> Toolbaritems = new List<object>();
        public IEnumerable<ProductHistory> ProductHistoryDetails { get; set; }
        public SfGrid<ProductHistory> Grid { get; set; }
        public int SearchType { get; set; }
        /// <summary>
        /// Dictionaries load first because SetToolBarItems calls TranslateTxt, which reads
        /// PODictionary.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            PODictionary = await _DictionaryService.GetDictionary(4);
            DocTypesDictionary = await _DictionaryService.GetDictionary(170);
            SetToolBarItems();
        }
        [Parameter] public int? ProductId { get; set; }
        [Parameter] public short? LocationId { get; set; }

        /// <summary>
        /// The Id strings here are the keys ToolbarClickHandler matches on. The sort icon is picked
        /// from IsDescending when this runs: true gives e-sorting-2, false gives e-sorting-3.
        /// Translated captions come back null when PODictionary has no entry for the key.
        /// </summary>
        public void SetToolBarItems()
        {
            Toolbaritems = new List<object>()
            {
                        new ItemModel()
                        { Text = "",
                            Align = ItemAlign. Right,
                            TooltipText = "Clear Filter",
                            PrefixIcon = "e-icons e-filter-clear",
                            Id = "ClearFilter",
                            Visible = true
                        },
                        new ItemModel()
                        {
                            Text = "",
                            Align = ItemAlign. Right,
                            TooltipText = "Refresh",
                            PrefixIcon = "e-icons e-refresh",
                            Id = "Refresh",
                            Visible = true
                        },    new ItemModel()
                        {
                            Text = "",
                            Align = ItemAlign. Right,
                            PrefixIcon = IsDescending? "e-icons e-sorting-2": "e-icons e-sorting-3",
                            Id = "ReverseOrder",
                            Visible = true
                        },
                            new ItemModel()
                        { Text = TranslateTxt("Show Draft Entries"),
                            Align = ItemAlign. Right,
                            Id = "ShowDraftEntries",
                            Visible = true
                        },

                        new ItemModel()
                        {
                            Text = TranslateTxt("Change Product"),
                            Align = ItemAlign.Center,
                            Id = "ChangeProduct",
                            Visible = true,
                        },

                        "ColumnChooser",            "Search"
            };
        }
        /// <summary>
        /// Loads the full history for ProductId into ProductHistoryDetails and copies the first
        /// record's images onto ProductDetails; with no rows the images stay as they were.
        /// </summary>
        public async Task SearchHandler()
        {
            var results = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductHistory?productId={ProductId}", true);
            ProductHistoryDetails = results;
            if (ProductHistoryDetails.Any())
            {
                ProductDetails.ProductImages = ProductHistoryDetails.First().ProductImages.ToList();
            }
        }

        /// <summary>
        /// A null id returns before any state changes. Otherwise it stores the arguments, reloads
        /// the latest details with all three as query values, loads the search record, then shows
        /// the view and re-renders.
        /// </summary>
        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            if (!productId.HasValue)
                return;
            IsMaster = isMaster;
            ProductId = productId;
            LocationId = locationId;
            var result = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);
            latestDetails = result;
            await SearchHandler2(productId);
            Show = true;
            StateHasChanged();
        }
        /// <summary>
        /// The latest-details query carries only the SKU; IsMaster is forced to false, and
        /// locationId only updates LocationId.
        /// </summary>
        public async Task Open(string Sku, short? locationId = null)
        {
            IsMaster = false;
            LocationId = locationId;
            latestDetails = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?Sku={Sku}", true);
            await SearchHandler2(Sku);
            Show = true;
            StateHasChanged();

        }

        /// <summary>
        /// Runs on every parameter set, so each parent render with an id or SKU fetches again. When
        /// both are set, both overloads run with the SKU one last, so latestDetails and
        /// productForSearch end up holding the SKU results.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            if (ProductId != null)
            {
                await Open(ProductId, IsMaster, LocationId);
            }
            if (Sku != null)
            {
                await Open(Sku, LocationId);
            }
        }

        /// <summary>
        /// Stores the SKU and loads latest details for it but, unlike Open, leaves productForSearch
        /// unchanged and does not call StateHasChanged.
        /// </summary>
        public async Task OpenWithSku(string sku)
        {
            Sku = sku;
            latestDetails = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?sku={sku}", true);
            Show = true;
        }
        public void Close()
        {
            Show = false;
        }

        public bool ShowDraftEntries { get; set; } = false;

        public async Task ClearFilter()
        {
            LocationId = null;
            // LocationId was just cleared, so the locationId query value is empty; the local
            // variable shadows the property, hence the this. assignment.
            var latestDetails = await httpClientHelper.Get<IEnumerable<ProductHistory>>($"/api/Grn/getProductLocationsLatestDetail?productId={ProductId}&isMaster={IsMaster}&locationId={LocationId}", true);
            this.latestDetails = latestDetails;
            // Also resets the draft toggle and clears the grid's own filters and sort order,
            // returning the view to its unfiltered state.
            ShowDraftEntries = false;
            await Grid.ClearFilteringAsync();
            await Grid.ClearSortingAsync();
        }
        /// <summary>
        /// Flips the draft flag; as in ReverseOrder, the grid is refreshed twice after the change.
        /// </summary>
        public async Task ShowDraftEntriesFun()
        {
            ShowDraftEntries = !ShowDraftEntries;
            await Grid.Refresh();
            await Grid.Refresh();

        }
        /// <summary>
        /// Flips the sort direction flag; the toolbar icon follows it only when SetToolBarItems
        /// runs again.
        /// </summary>
        public async Task ReverseOrder()
        {
            IsDescending = !IsDescending;
            await Grid.Refresh();
            await Grid.Refresh();

        }
        /// <summary>
        /// Applies an equality filter on the grid's LocationId column, e.g. locationId 2 keeps only
        /// rows whose LocationId equals 2; no data is fetched from the server.
        /// </summary>
        public async Task FilterByLocationId(short locationId)
        {

            await Grid.FilterByColumnAsync("LocationId", "equal", locationId, null, null, null, null, null, null);
            StateHasChanged();
        }
        /// <summary>
        /// Maps a quantity to CSS classes: -2 gives "number negative-number", 3.5 gives "number
        /// positive-number", and exactly 0 gives an empty string.
        /// </summary>
        public string ValidateQty(double qty)
        {
            return qty < 0 ? "number negative-number" : (qty > 0 ? "number positive-number" : string.Empty);
        }

        /// <summary>
        /// Pairs a document type id with a route name; DocTypesRoutes uses it as the list of types
        /// that can be opened.
        /// </summary>
        public class DocTypeRetailRoute
        {
            public byte DocTypeId { get; set; }
            public string Route { get; set; } = string.Empty;
        }

        public IEnumerable<DocTypeRetailRoute> DocTypesRoutes { get; set; } = new List<DocTypeRetailRoute>()
        {
           new (){ DocTypeId= 3 ,Route="GRNs"},
           new() { DocTypeId= 13 ,Route="OpeningBalance"},
           new() { DocTypeId= 4 ,Route="DeliveryOrders"},
           new() { DocTypeId= 14 ,Route="Adjustments"},
           new() { DocTypeId= 19 ,Route="PurchaseReturn"},
           new() { DocTypeId= 38 ,Route="BillSettlement"},
           new() { DocTypeId= 27 ,Route="DeliveryNote"},
           new() { DocTypeId= 30 ,Route="SReturns"},
           new() { DocTypeId= 44 ,Route="PoSInvoices"},
           new() { DocTypeId= 11 ,Route="TransfersSend"},
           new() { DocTypeId= 15 ,Route="TransfersReceive"},
           new() { DocTypeId= 12 ,Route="TransfersReturn"},
           new() { DocTypeId= 16 ,Route="TransfersReturnRecieve"},            
        };


        /// <summary>
        /// Opens the modal only for document types listed in DocTypesRoutes: docTypeId 3 finds the
        /// GRNs entry and proceeds, while an unlisted id gets null from FirstOrDefault and returns.
        /// The route text is only checked for null and is not used to navigate.
        /// </summary>
        public void NavigateToEntry(int headerId, byte docTypeId)
        {
            var route = DocTypesRoutes.FirstOrDefault(x => x.DocTypeId == docTypeId);
            if (route?.Route == null)
                return;

            ShowModal(headerId, docTypeId);
        }


        bool showGrnmodal;
        [Inject] public HttpClientHelper httpClientHelper { get; set; }

        public TransactionDetailsModal TransactionDetailsModal { get; set; }


        /// <summary>
        /// TransactionDetailsModal must already reference a rendered modal, or the call throws a
        /// NullReferenceException.
        /// </summary>
        public void ShowModal(int headerId, byte docTypeId)
        {
            showGrnmodal = true;
            TransactionDetailsModal.OpenModal(headerId, docTypeId);
        }

        /// <summary>
        /// Sends the recalculation request, refreshes the grid, then returns the server's response
        /// object.
        /// </summary>
        public async Task<object> ReCheckStockCalculation()
        {
            var result = await httpClientHelper.Update<object>($"api/Grn/ReCheckStockCalculation?productId={140461}&startDate={DateTime.Now}&endDate={DateTime.Now}&locationId={1}", true);
            await Grid.Refresh();
            return result;
        }
        /// <summary>
        /// Returns null when the key is missing from PODictionary.
        /// </summary>
        public string TranslateTxt(string txt)
        {
            return PODictionary.GetValueOrDefault(txt);
        }

        /// <summary>
        /// Switches to the picked product with master mode off and no location filter; if the grid
        /// is rendered, it is refreshed both before and after Open reloads the data.
        /// </summary>
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            ProductId = SelectedProduct.Id;
            IsMaster = false;
            LocationId = null;

            if (Grid != null) await Grid.Refresh();
            await Open(ProductId, IsMaster, LocationId);

            if(Grid != null) await Grid.Refresh();
            StateHasChanged();

        }
        public SearchProductComponent searchProductComponent { get; set; }
        public async Task ShowSearchModal()
        {
            await searchProductComponent.ShowModal();
        }

        public ProductForSearch productForSearch { get; set; }
        /// <summary>
        /// Only non-master lookups fetch a search record; in master mode productForSearch keeps its
        /// previous value. An empty result sets it to null.
        /// </summary>
        public async Task SearchHandler2(int? productId)
        {
            if (!IsMaster) //Products
            {
                var results = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"/api/Helper/SearchProduct?productId={productId}", true);
                productForSearch  =results.FirstOrDefault();
            }
        }
        public async Task SearchHandler2(string Sku)
        {
            var results = await httpClientHelper.Get<IEnumerable<ProductForSearch>>($"/api/Helper/SearchProduct?poductSku={Sku}", true);
            productForSearch = results.FirstOrDefault();
            
        }

        /// <summary>
        /// True once any grid column carries a filter.
        /// </summary>
        public bool IsFiltering()
        {
            return Grid.FilterSettings.Columns.Count() > 0;
        }

        /// <summary>
        /// ClearFilter is tested in its own if and the rest in one else-if chain; the Id values are
        /// distinct, so at most one action runs. The ColumnChooser and Search string items match no
        /// branch here.
        /// </summary>
        public async Task ToolbarClickHandler(Syncfusion.Blazor.Navigations.ClickEventArgs args)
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
                await ShowDraftEntriesFun();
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
        /// Draft rows get a grey, semi-transparent background so they stand apart from the other
        /// rows.
        /// </summary>
        public void OnRowDataBound(RowDataBoundEventArgs<ProductHistory> args)
        {
            if (args.Data.IsDraft)
            {
                args.Row.AddStyle(new string[] { "background-color: #565e6445 !important;" });
            }
        }

    }
}
