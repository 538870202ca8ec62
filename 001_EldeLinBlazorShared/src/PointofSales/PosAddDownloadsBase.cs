/*
 * Drives a point-of-sale downloads page that pulls currencies, categories, products and services
 * for one target location, with a draft-then-post step for the first three. On initialization it
 * loads translated labels, the user's accessible locations and screen permissions. CheckPriceGroup
 * must succeed for the chosen location before the download options are shown. Each data kind moves
 * through the same stages: a Retrieve method saves a draft PosDownloadsView through
 * PosDownloadsService, and a Download method posts the data and updates that entry. NewEntry, the
 * progress dialog fields and the per-kind status message and colour class are state shared by
 * every stage.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.ProgressBar;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Linq;

namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Code-behind base for the downloads component; the service properties are filled by Blazor
    /// injection before OnInitializedAsync runs, so none of them are usable from the constructor.
    /// </summary>
    public class PosAddDownloadsBase : ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public PosDownloadsService posDownloadsService { get; set; } = default!;
        [Inject]
        public SharedAuthService authService { get; set; } = default!;
        [Inject]
        public LanguageHelper _languageHelper { get; set; } = default!;
        [Inject]
        public IDictionaryService dictionaryService { get; set; } = default!;
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; } = default!;
        public bool ShowDialogBox { get; set; }
        public bool ShowDetailsBox { get; set; }
        public bool ShowHistory { get; set; }
        public bool ShowWarningDialogBox { get; set; }
        public MetaData metaData { get; set; } = new MetaData();
        public PaginationParams pagination { get; set; } = new PaginationParams();
        public bool IsRender { get; set; }
        public string ShowDialogBoxMessage { get; set; } = string.Empty;
        /// <summary>
        /// Each kind has a status trio of flag, message and colour class. The class moves from
        /// "red-color" (viewing) to "yellow-color" once a draft is saved, then to "green-color"
        /// once posted.
        /// </summary>
        public bool CurrencyDownloadStatus { get; set; }
        public bool CurrencyDownloaded { get; set; }
        public string CurrencyDownloadmessage { get; set; } = "Viewing Data";
        public string CurrencyDownloadClass { get; set; } = "red-color";


        public bool CategoryDownloadStatus { get; set; }
        public bool CategoryDownloaded { get; set; }
        public string CategoryDownloadmessage { get; set; } = "Viewing Data";
        public string CategoryDownloadClass { get; set; } = "red-color";
        /// <summary>
        /// Null until RetrieveListOfCategories first runs; that method creates the list and then
        /// only appends to it.
        /// </summary>
        public List<PosCategory>? PosCategoryData { get; set; }


        public SfGrid<PosCategory>? CategoryGrid { get; set; }


        /// <summary>
        /// Filled the same way as PosCategoryData, by RetrieveListOfCurrencies appending each
        /// batch.
        /// </summary>
        public List<CurrencyView>? PosCurrencyData { get; set; }
        public SfGrid<CurrencyView>? CurrencyGrid { get; set; }
        public bool ProductOptionSelected { get; set; } = false;
        public bool AllOptionSelected { get; set; } = false;
        public bool CategoriesProductOptionSelected { get; set; }
        public bool ModifiedProductOptionSelected { get; set; }
        public bool CreatedProductOptionSelected { get; set; }
        public bool BarcodeProductOptionSelected { get; set; }
        public bool ProductDownloadStatus { get; set; }
        public string ProductDownloadmessage { get; set; } = "Viewing Data";
        public string ProductDownloadClass { get; set; } = "red-color";
        public string ServiceDownloadmessage { get; set; } = "Viewing Data";
        public string ServiceDownloadClass { get; set; } = "red-color";
        /// <summary>
        /// These defaults are computed when the component instance is created, so the initial
        /// modified and created ranges both cover the preceding 24 hours.
        /// </summary>
        public DateTime ModifiedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime ModifiedDateTo { get; set; } = DateTime.Now;
        /// <summary>
        /// Fixed when the component is created, so it does not move forward while the page stays
        /// open.
        /// </summary>
        public DateTime MaxDate { get; set; } = DateTime.Now;
        public DateTime CreatedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime CreatedDateTo { get; set; } = DateTime.Now;
        public string BarcodeInput { get; set; } = string.Empty;
        /// <summary>
        /// Selects the product query: 1 all, 2 by category, 3 by created date, 4 by modified date,
        /// 5 by barcode. It is cast to byte for RetreivalType and passed to AddProduct.
        /// </summary>
        public int ProductChoosenOption { get; set; } = 1;
        public string ProductUrl { get; set; } = null!;
        public List<ProductCategoryView> ProductCategories { get; set; } = new List<ProductCategoryView>();
        public List<EldeLin.Blazor.Shared.ViewModels.POS.PosProduct>? PosProductData { get; set; }
        public SfGrid<EldeLin.Blazor.Shared.ViewModels.POS.PosProduct>? ProductGrid { get; set; }
        public bool ProductDownloaded { get; set; }
        public EldeLin.Blazor.Shared.ViewModels.POS.PosProduct? DetailsData { get; set; }
        public int SelectValue { get; set; }
        /// <summary>
        /// Holds the draft entry between a Retrieve* call and the matching Download* call; the
        /// Download methods write into it directly, so a draft has to exist first.
        /// </summary>
        public EldeLin.Blazor.Shared.ViewModels.POS.PosDownloadsView NewEntry { get; set; } = null!;
        /// <summary>
        /// Loaded by CheckPriceGroup alongside the price-group check.
        /// </summary>
        public CompanyCurrencyView CurrencyFormat { get; set; } = new();
        public bool ShowProgressBox { get; set; }
        public string DialogContent { get; set; } = string.Empty;
        public string DialogButtonMessage { get; set; } = "Load in Background";
        public bool ShowProgressIndicator { get; set; }
        /// <summary>
        /// Set to 0, 20, 80, 90 or 100 by the download methods; 90 marks the error state set in
        /// SetError.
        /// </summary>
        public double ProgressValue { get; set; } = 0;
        /// <summary>
        /// Filled in OnInitializedAsync and read with the indexer everywhere, so a key missing from
        /// the loaded dictionary throws KeyNotFoundException at that call.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Stays 0 unless OnInitializedAsync finds a default location the user can access, or the
        /// location dropdown changes it.
        /// </summary>
        public short TargetLocationId { get; set; }
        public bool ShowDownloadsOptions { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        public string ModuleCode { get { return "YPMZE"; } }
        public Dictionary<string, string> userPermissions { get; set; } = new Dictionary<string, string>();
        public bool ShowServicesGrid { get; set; }
        [Inject]
        public IAuthService authService1 { get; set; } = default!;
        /// <summary>
        /// The lookups run one after another. Any exception, including a missing dictionary key,
        /// stops the method before IsRender is set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(245);
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            userPermissions = await authService1.GetUserScreenPerms(ModuleCode);
            // Two location queries are made: the list loaded with true fills the dropdown, and the
            // one loaded with false is searched only for the flagged default.
            var defaults = (await UserLocationAccessService.GetUserLocations(false)).ToList();
            var DefaultUserLocation = defaults.FirstOrDefault(v => v.IsDefault) ?? new UserLocationAccessView();
            // A default is used only if it also appears in the accessible list. When none is
            // flagged, the empty fallback view's LocationId is tested the same way.
            if (UserLocations.Any(c => c.LocationId == DefaultUserLocation.LocationId))
            {
                TargetLocationId = DefaultUserLocation.LocationId;
            }
            CurrencyDownloadmessage = langDictionary["Viewing Data"];
            CategoryDownloadmessage = langDictionary["Viewing Data"];
            ProductDownloadmessage = langDictionary["Viewing Data"];
            ServiceDownloadmessage = langDictionary["Viewing Data"];
            DialogButtonMessage = langDictionary["Load in Background"];
            // Set last, so it becomes true only after every lookup and label assignment above has
            // completed.
            IsRender = true;
        }
        /// <summary>
        /// Declared async void, so Blazor does not wait for it; the explicit StateHasChanged below
        /// is what makes the dialog or options appear after the awaits finish.
        /// </summary>
        public async void CheckPriceGroup()
        {
            var priceGroupAvailable = await posDownloadsService.CheckPriceGroup(TargetLocationId);
            CurrencyFormat = await posDownloadsService.GetCurrencyFormat();
            if (priceGroupAvailable)
            {
                ShowDownloadsOptions = true;
            }
            else
            {
                ShowWarningDialogBox = true;
            }
            // Needed because the awaited results arrive after the event handler has already
            // returned to the framework.
            StateHasChanged();
        }
        /// <summary>
        /// Changing location clears every option flag and hides the options, so CheckPriceGroup
        /// must run again for the new location.
        /// </summary>
        public void changesInLocation(ChangeEventArgs<short, UserLocationAccessView> args)
        {
            TargetLocationId = args.Value;
            ShowDownloadsOptions = false;
            BarcodeProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            // Also discards any product draft in NewEntry and sets the product status back to red.
            ProductsReset();
        }
        public void CloseDialog()
        {
            ShowProgressBox = false;
        }
        /// <summary>
        /// Turns the indicator on when the dialog opens; nothing in this class turns it off again.
        /// </summary>
        public void DialogOpened(object args)
        {
            ShowProgressIndicator = true;
        }
        /// <summary>
        /// The progress event arguments are not read; only the dialog text changes.
        /// </summary>
        public void ValueHandler(ProgressValueEventArgs args)
        {
            DialogContent = "Downloading Data .....";
        }
        /// <summary>
        /// Closing the box here also ends the product and service downloads, which leave it open
        /// when they succeed.
        /// </summary>
        public void ProgressCompletedHandler(ProgressValueEventArgs args)
        {
            DialogContent = "Data Downloaded Successfully!";
            ShowProgressBox = false;
            ShowProgressBox = false;
        }
        public void Close()
        {
            ShowDialogBox = false;
        }
        /// <summary>
        /// Each call appends, and the list is never cleared here, so calling it twice lists every
        /// currency twice.
        /// </summary>
        public async Task RetrieveListOfCurrencies()
        {
            var currencies = await posDownloadsService.GetCurrencies();
            if (PosCurrencyData == null)
            {
                PosCurrencyData = new List<CurrencyView>();
            }
            PosCurrencyData.AddRange(currencies);
        }
        /// <summary>
        /// Saves a currency draft with DownloadType 2 and RetreivalType 1; no category or date
        /// fields apply.
        /// </summary>
        public async Task RetrieveCurrencies()
        {
            var currantDateTime = DateTime.Now;
            NewEntry = new PosDownloadsView
            {
                DownloadType = 2,
                RetreivalType = 1,
                StatusId = 0,
                DateCreated = currantDateTime,
                DateDownloaded = null,
                DownloadedBy = null,
                CategoryId = null,
                DateUpdatedFrom = null,
                DateUpdatedTo = null
            };
            // NewEntry is replaced with the entry the service returns, which is the object
            // DownloadCurrencies later updates.
            NewEntry = await posDownloadsService.AddDownloadEntry(NewEntry);
            CurrencyDownloadStatus = true;
            CurrencyDownloadmessage = langDictionary["Draft Saved"];
            CurrencyDownloadClass = "yellow-color";
        }
        /// <summary>
        /// The whole body sits inside the try, so a missing draft (null NewEntry) raises an
        /// exception that lands in the catch. It then shows the error text instead of reaching the
        /// caller.
        /// </summary>
        public async Task DownloadCurrencies()
        {
            try
            {
                // StatusId changes from 0 (draft) to 1 before posting, and the entry is sent back
                // only if AddCurrency succeeds.
                NewEntry.StatusId = 1;
                NewEntry.DateDownloaded = DateTime.Now;
                NewEntry.DownloadType = 2;
                NewEntry.RetreivalType = 1;
                DialogContent = "Downloading Data.. Please wait!";
                ShowProgressBox = true;
                ProgressValue = 0;
                var result = await posDownloadsService.AddCurrency();
                // 80 marks that the data call returned, whatever its result.
                ProgressValue = 80;
                if (result)
                {
                    // A failed AddCurrency leaves the stored entry at status 0, because this
                    // update is skipped.
                    NewEntry = await posDownloadsService.UpdateDownloadEntry(NewEntry);
                    ProgressValue = 100;
                    CurrencyDownloadStatus = true;
                    CurrencyDownloadmessage = langDictionary["Downloads Posted"];
                    CurrencyDownloadClass = "green-color";
                    CurrencyDownloaded = true;
                    StateHasChanged();
                }
                else
                {
                    DialogContent = "Error Downloading Data.. Please Try Again!";
                    DialogButtonMessage = langDictionary["Close"];
                }
            }
            catch (Exception)
            {
                DialogContent = "Error Downloading Data.. Please Try Again!";
                DialogButtonMessage = langDictionary["Close"];
            }
            finally
            {
                // Runs on success too, so the progress box is closed even after the green status
                // is set.
                ShowProgressBox = false;
            }
        }
        /// <summary>
        /// Appends like RetrieveListOfCurrencies; repeated calls add the same categories again.
        /// </summary>
        public async Task RetrieveListOfCategories()
        {
            var categories = await posDownloadsService.GetAllCategories();
            if (PosCategoryData == null)
            {
                PosCategoryData = new List<PosCategory>();
            }
            PosCategoryData.AddRange(categories);
        }
        /// <summary>
        /// Saves a category draft with DownloadType 3 and RetreivalType 1 for DownloadCategories to
        /// post.
        /// </summary>
        public async Task RetrieveCategories()
        {
            var currantDateTime = DateTime.Now;
            NewEntry = new PosDownloadsView
            {
                DownloadType = 3,
                RetreivalType = 1,
                StatusId = 0,
                DateCreated = currantDateTime,
                DateDownloaded = null,
                DownloadedBy = null,
                CategoryId = null,
                DateUpdatedFrom = null,
                DateUpdatedTo = null
            };
            NewEntry = await posDownloadsService.AddDownloadEntry(NewEntry);
            CategoryDownloadStatus = true;
            CategoryDownloadmessage = langDictionary["Draft Saved"];
            CategoryDownloadClass = "yellow-color";
        }
        /// <summary>
        /// This follows the same flow as the currency download, with DownloadType 3. The progress
        /// box is closed whatever the outcome.
        /// </summary>
        public async Task DownloadCategories()
        {
            // These writes run before the try, so calling this without a saved draft (null
            // NewEntry) throws to the caller instead of showing the error text.
            NewEntry.StatusId = 1;
            NewEntry.DateDownloaded = DateTime.Now;
            NewEntry.DownloadType = 3;
            NewEntry.RetreivalType = 1;
            DialogContent = "Downloading Data.. Please wait!";
            ShowProgressBox = true;
            ProgressValue = 0;
            try
            {
                var result = await posDownloadsService.AddCategory();
                ProgressValue = 80;
                if (result)
                {
                    NewEntry = await posDownloadsService.UpdateDownloadEntry(NewEntry);
                    ProgressValue = 100;
                    CategoryDownloadStatus = true;
                    CategoryDownloadmessage = langDictionary["Downloads Posted"];
                    CategoryDownloadClass = "green-color";
                    CategoryDownloaded = true;
                    StateHasChanged();
                }
                else
                {
                    DialogContent = "Error Downloading Data.. Please Try Again!";
                    DialogButtonMessage = langDictionary["Close"];
                }
            }
            catch (Exception)
            {
                DialogContent = "Error Downloading Data.. Please Try Again!";
                DialogButtonMessage = langDictionary["Close"];
            }
            finally
            {
                ShowProgressBox = false;
            }
        }
        /// <summary>
        /// Option 1: selects "all products", clears the draft, and points the grid at the
        /// all-products route for the current location.
        /// </summary>
        public async Task RetrieveListOfAllProductsAsync()
        {
            ProductChoosenOption = 1;
            AllOptionSelected = true;
            ProductOptionSelected = true;
            CategoriesProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            // Resetting first means a draft saved under a different option cannot be posted with
            // this one.
            ProductsReset();
            if (ProductGrid == null)
            {
                ProductGrid = new SfGrid<PosProduct>();
            }
            try
            {
                // Any exception from the route change or the refresh is discarded, so the page
                // shows no error and the grid keeps what it had.
                ProductUrl = $"api/PosDownloads/GetAllNewProducts/{TargetLocationId}";
                if (ProductGrid != null)
                {
                    await ProductGrid.Refresh();
                }
                await ProductGrid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only prepares the category picker. ProductChoosenOption and ProductUrl are set later by
        /// RetrieveListOfCategoriesProducts.
        /// </summary>
        public async Task ListOfCategoriesProducts()
        {
            CategoriesProductOptionSelected = true;
            AllOptionSelected = false;
            ModifiedProductOptionSelected = false;
            ProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ProductsReset();
            if (ProductCategories == null)
            {
                ProductCategories = new List<ProductCategoryView>();
            }
            // Categories are fetched only while the list is empty, so later calls reuse the first
            // result.
            if (ProductCategories.Count == 0)
            {
                var categories = await posDownloadsService.GetCategories();
                ProductCategories.AddRange(categories);
            }
            // Preselects the first category's Id, or 0 when the service returned none.
            SelectValue = ProductCategories?.FirstOrDefault()?.Id ?? 0;
        }
        /// <summary>
        /// Option 2: builds the route from SelectValue and TargetLocationId, so a category must be
        /// picked first or the value 0 is sent.
        /// </summary>
        public async Task RetrieveListOfCategoriesProducts()
        {
            ProductChoosenOption = 2;
            ProductOptionSelected = true;
            if (ProductGrid == null)
            {
                ProductGrid = new SfGrid<PosProduct>();
            }
            try
            {
                ProductUrl = $"api/PosDownloads/GetAllNewProductsByCategoryId/{SelectValue}/{TargetLocationId}";
                if (ProductGrid != null)
                {
                    await ProductGrid.Refresh();
                }
                await ProductGrid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only switches the UI to the modified-date inputs; the query itself runs in
        /// RetrieveListOfModifiedProducts.
        /// </summary>
        public void ListOfModifiedProducts()
        {
            ModifiedProductOptionSelected = true;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ProductsReset();
        }
        /// <summary>
        /// Option 4: the range is written into the route as text with millisecond precision, in the
        /// same format AddProduct later receives.
        /// </summary>
        public async Task RetrieveListOfModifiedProducts()
        {
            ProductChoosenOption = 4;
            ProductOptionSelected = true;
            if (ProductGrid == null)
            {
                ProductGrid = new SfGrid<PosProduct>();
            }

            // For example, a value of 10:15:30.1234567 becomes 10:15:30.123, so sub-millisecond
            // ticks are dropped.
            string OmodifiedDateFrom = this.ModifiedDateFrom.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string OmodifiedDateTo = this.ModifiedDateTo.ToString("yyyy-MM-dd HH:mm:ss.fff");
            ProductUrl = $"api/PosDownloads/GetAllNewProductsByDate/{OmodifiedDateFrom}/{OmodifiedDateTo}/{TargetLocationId}";
            try
            {
                if (ProductGrid != null)
                {
                    await ProductGrid.Refresh();
                }
                await ProductGrid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only switches the UI to the created-date inputs; RetrieveListOfCreatedProducts builds
        /// the query.
        /// </summary>
        public void ListOfCreatedProducts()
        {
            CreatedProductOptionSelected = true;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ProductsReset();
        }
        /// <summary>
        /// Option 3: same as the modified-date query but reads CreatedDateFrom and CreatedDateTo
        /// and calls the date-created route.
        /// </summary>
        public async Task RetrieveListOfCreatedProducts()
        {
            ProductChoosenOption = 3;
            ProductOptionSelected = true;
            if (ProductGrid == null)
            {
                ProductGrid = new SfGrid<PosProduct>();
            }
            var OcreatedDateFrom = this.CreatedDateFrom.ToString("yyyy-MM-dd HH:mm:ss.fff");
            var OcreatedDateTo = this.CreatedDateTo.ToString("yyyy-MM-dd HH:mm:ss.fff");
            ProductUrl = $"api/PosDownloads/GetAllNewProductsByDateCreated/{OcreatedDateFrom}/{OcreatedDateTo}/{TargetLocationId}";
            try
            {
                if (ProductGrid != null)
                {
                    await ProductGrid.Refresh();
                }
                await ProductGrid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only switches the UI to barcode entry; RetrieveListOfProductsBarcode runs the query.
        /// </summary>
        public void ListOfProductsBarcode()
        {
            BarcodeProductOptionSelected = true;
            CreatedProductOptionSelected = false;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            ProductsReset();
        }
        /// <summary>
        /// Option 5: BarcodeInput goes into the route as typed, so an empty input leaves an empty
        /// route segment.
        /// </summary>
        public async Task RetrieveListOfProductsBarcode()
        {
            ProductChoosenOption = 5;
            ProductOptionSelected = true;
            if (ProductGrid == null)
            {
                ProductGrid = new SfGrid<PosProduct>();
            }
            ProductUrl = $"api/PosDownloads/GetAllNewProductsByBarcode/{BarcodeInput}/{TargetLocationId}";
            try
            {
                if (ProductGrid != null)
                {
                    await ProductGrid.Refresh();
                }
                await ProductGrid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the details box for the double-clicked row; the row object itself is kept, not a
        /// copy made here.
        /// </summary>
        public void ViewDetails(RecordDoubleClickEventArgs<PosProduct> recordClickEventArgs)
        {
            DetailsData = recordClickEventArgs.RowData;
            ShowDetailsBox = true;
        }
        public void CloseDetails()
        {
            ShowDetailsBox = false;
        }
        /// <summary>
        /// Saves a product draft whose RetreivalType is the current option. Only options 2, 3 and 4
        /// add extra fields.
        /// </summary>
        public async Task RetrieveProducts()
        {
            var currantDateTime = DateTime.Now;
            NewEntry = new PosDownloadsView
            {
                DownloadType = 1,
                RetreivalType = (byte)ProductChoosenOption,
                StatusId = 0,
                DateCreated = currantDateTime,
                DateDownloaded = null,
                DownloadedBy = null,
                CategoryId = null,
                DateUpdatedFrom = null,
                DateUpdatedTo = null
            };
            // Option 2 records the selected category Id, which is 0 if the category list was
            // empty.
            if (ProductChoosenOption == 2) // Categories
            {
                NewEntry.CategoryId = SelectValue;
            }
            else if (ProductChoosenOption == 3 || ProductChoosenOption == 4)
            {
                // For options 3 and 4 the entry stores the ModifiedDateFrom and ModifiedDateTo
                // range, not the created range.
                string OmodifiedDateFrom = this.ModifiedDateFrom.ToString("yyyy-MM-dd HH:mm:ss.fff");
                string OmodifiedDateTo = this.ModifiedDateTo.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // Formatting and parsing back cuts the values to whole milliseconds, and the
                // parsed DateTime has Kind Unspecified.
                DateTime formattedModifiedDateFrom = DateTime.ParseExact(OmodifiedDateFrom, "yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                DateTime formattedModifiedDateTo = DateTime.ParseExact(OmodifiedDateTo, "yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                NewEntry.DateUpdatedFrom = formattedModifiedDateFrom;
                NewEntry.DateUpdatedTo = formattedModifiedDateTo;
            }
            // The returned entry replaces NewEntry, so DownloadProducts updates the stored draft
            // rather than a local copy.
            NewEntry = await posDownloadsService.AddDownloadEntry(NewEntry);
            ProductDownloadStatus = true;
            ProductDownloadmessage = langDictionary["Draft Saved"];
            ProductDownloadClass = "yellow-color";
        }
        /// <summary>
        /// Returns the product status to red and drops any draft. The message is the untranslated
        /// literal, not the langDictionary value set at startup.
        /// </summary>
        public void ProductsReset()
        {
            ProductDownloadStatus = false;
            ProductDownloadmessage = "Viewing Data";
            ProductDownloadClass = "red-color";
            // A fresh empty entry, not null, so DownloadProducts called straight after a reset
            // writes into this blank object.
            NewEntry = new PosDownloadsView();
            ProductDownloaded = false;
        }
        /// <summary>
        /// Posts products for the current option and location. On success nothing here closes the
        /// progress box; CloseDialog or ProgressCompletedHandler clear it.
        /// </summary>
        public async Task DownloadProducts()
        {
            NewEntry.StatusId = 1;
            NewEntry.DateDownloaded = DateTime.Now;
            NewEntry.DownloadType = 1;
            NewEntry.RetreivalType = (byte)ProductChoosenOption;
            DialogContent = langDictionary["Downloading Data.. Please wait!"];
            ShowProgressBox = true;
            ProgressValue = 0;
            ProgressValue = 20;
            // AddProduct receives the created date range for option 3 and the modified date range
            // otherwise. It receives all the selector values and relies on ProductChoosenOption to
            // pick which ones apply.
            var OmodifiedDateFrom = (ProductChoosenOption == 3 ? CreatedDateFrom : ModifiedDateFrom).ToString("yyyy-MM-dd HH:mm:ss.fff");
            var OmodifiedDateTo = (ProductChoosenOption == 3 ? CreatedDateTo : ModifiedDateTo).ToString("yyyy-MM-dd HH:mm:ss.fff");
            try
            {
                // The service gets every selector value at once; for option 1, for example,
                // SelectValue and BarcodeInput are passed but ignored according to the option.
                var result = await posDownloadsService.AddProduct(ProductChoosenOption, SelectValue, OmodifiedDateFrom, OmodifiedDateTo, BarcodeInput, TargetLocationId);
                if (result)
                {
                    // The entry is marked as posted only when AddProduct returns true; a false
                    // result goes to SetError and leaves the draft status unchanged on the server.
                    NewEntry = await posDownloadsService.UpdateDownloadEntry(NewEntry);
                    ProgressValue = 100;
                    ProductDownloadStatus = true;
                    ProductDownloadmessage = langDictionary["Downloads Posted"];
                    ProductDownloadClass = "green-color";
                    ProductDownloaded = true;
                }
                else
                {
                    // Failure and exception take the same path, so the page cannot tell them
                    // apart.
                    SetError();
                }
            }
            catch (Exception)
            {
                SetError();
            }
        }
        /// <summary>
        /// Shows the services grid and resets its status to the untranslated red "Viewing Data"; no
        /// draft entry is created for services.
        /// </summary>
        public void DownloadDraftServices()
        {
            ServiceDownloadmessage = "Viewing Data";
            ServiceDownloadClass = "red-color";
            ShowServicesGrid = true;
        }
        /// <summary>
        /// Posts services without a draft or an entry update. Both date arguments are null, so no
        /// date range is applied.
        /// </summary>
        public async Task DownloadServices()
        {
            {
                try
                {
                    ShowProgressBox = true;
                    ProgressValue = 0;
                    ProgressValue = 20;
                    // Success is assumed whenever this call returns without throwing; the progress
                    // box stays open afterwards, as in DownloadProducts.
                    await posDownloadsService.DownloadServices(null, null);
                    ProgressValue = 100;
                    ServiceDownloadmessage = langDictionary["Downloads Posted"];
                    ServiceDownloadClass = "green-color";
                }
                catch (Exception)
                {
                    SetError();
                }
            }
        }
        /// <summary>
        /// Shared error path for products and services. It always writes the product status fields,
        /// even when a service download failed.
        /// </summary>
        public void SetError()
        {
            DialogContent = langDictionary["Error Downloading Data.. Please Try Again!"];
            DialogButtonMessage = langDictionary["Close"];
            // 90 is left as the error marker value, whatever the progress had reached.
            ProgressValue = 90;
            ProductDownloadmessage = langDictionary["Downloads Error"];
            ProductDownloadClass = "red-color";
            // Marks the product stage as finished even on error, so the page treats it as
            // completed with the red error message.
            ProductDownloaded = true;
            ShowProgressBox = false;
            StateHasChanged();
        }
    }
}
