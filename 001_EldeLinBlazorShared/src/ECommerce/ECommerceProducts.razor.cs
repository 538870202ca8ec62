/*
 * A Blazor page for choosing a user-accessible target location and checking its price group. The
 * user then picks one of five product selections (all, by category, by created or modified date
 * range, or by barcode), previews the result in a Syncfusion grid and confirms a download. Each
 * ListOf method only toggles the option flags that decide which input is shown. Each Retrieve
 * method sets ProductChoosenOption, rebuilds ProductUrl for TargetLocationId and refreshes the
 * grid. ConfirmDownload sends whatever option and inputs the last Retrieve call left behind,
 * together with TargetLocationId.
 */
using Blazored.Toast.Services;

using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.POS;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;

using System.Timers;

namespace EldeLin.Blazor.Shared.ECommerce
{
    [Authorize]
    [Layout(typeof(ECommerceLayout))]
    [Route("/ECom/Products")]
    public partial class ECommerceProducts : ComponentBase
    {

        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        [Inject] public EComSettingsService ECommerceService { get; set; }

        /// <summary>
        /// Option code shared by the Retrieve methods and ConfirmDownload: 1 all, 2 category, 3
        /// created range, 4 modified range, 5 barcode. It keeps the value from the last Retrieve
        /// call and starts at 1.
        /// </summary>
        public int ProductChoosenOption { get; set; } = 1;
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public ILocationService LocationService { get; set; }
        public string WarningMessage { get; set; } = string.Empty;

        [Inject] public IDictionaryService dictionaryService { get; set; }

        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }

        public string BarcodeInput { get; set; } = string.Empty;
        public string ProductUrl { get; set; } = string.Empty;
        /// <summary>
        /// Set by changesInLocation and used as the last URL segment and as the AddProduct
        /// location; it stays 0 until a location is picked.
        /// </summary>
        public short TargetLocationId { get; set; }
        public string ProductUrlBase { get { return "api/EComProducts/"; } }
        public bool ShowDownloadsOptions { get; set; } = false;
        /// <summary>
        /// Both date ranges default to the 24 hours before the component was constructed.
        /// </summary>
        public DateTime ModifiedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime ModifiedDateTo { get; set; } = DateTime.Now;
        public DateTime MaxDate { get; set; } = DateTime.Now;
        public DateTime CreatedDateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime CreatedDateTo { get; set; } = DateTime.Now;
        public bool IsRender { get; set; } = false;
        public bool ShowSaveConfirmation { get; set; } = false;
        public bool ShowWarningDialogBox { get; set; } = false;
        public bool AllOptionSelected { get; set; } = false;
        public bool CategoriesProductOptionSelected { get; set; } = false;
        public bool ModifiedProductOptionSelected { get; set; } = false;
        public bool CreatedProductOptionSelected { get; set; } = false;
        public bool BarcodeProductOptionSelected { get; set; } = false;
        public bool ProductOptionSelected { get; set; } = false;
        public bool ShowDetailsBox { get; set; } = false;
        public bool ShowSpinnerDialogBox { get; set; } = false;
        public bool ShowSuccessMessage { get; set; } = false;
        public SfGrid<EComProductsView> EComProductsGrid { get; set; } = new SfGrid<EComProductsView>();
        public EComProductsView DetailsData { get; set; } = new EComProductsView();
        /// <summary>
        /// Keys are full English sentences, as used in ConfirmDownload. GetValueOrDefault yields
        /// null when a key is missing.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        public CompanyCurrencyView Currency { get; set; }

        public List<LocationViewModel> EcomLocations { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();

        [Inject] public EComProductsService eComProductsService { get; set; }

        [Inject] public EComCategoriesService eComCategoriesService { get; set; }

        public List<EComCategoriesView> Categories { get; set; } = new List<EComCategoriesView>();

        public int SelectCategoryValue { get; set; }

        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(1357);

            Currency = await this.ECommerceService.GetCompanyCurrrency();

            // Access list used below to narrow the candidate locations to those the user may use.
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            EcomLocations = (await LocationService.ReturnECommerceLocations()).ToList();


            // Fallback: when no ECommerce locations come back, the shop locations are loaded in
            // their place. If that shop list is non-empty, the next check is false and the else
            // branch filters it with the ECommerce-restricted wording. Example: no ECommerce
            // locations, two shop locations, and one of them accessible leaves that one location
            // and no warning.
            if (EcomLocations == null || !EcomLocations.Any())
            {
                EcomLocations = (await LocationService.ReturnShopLocations()).ToList();
            }

            // Reached with an empty list only when the shop fetch above also came back empty. The
            // branches below set WarningMessage to describe which case applied.
            if (EcomLocations == null || !EcomLocations.Any())
            {
                EcomLocations = (await LocationService.ReturnShopLocations()).ToList();
                if (EcomLocations == null || !EcomLocations.Any())
                {
                    WarningMessage = "There are currently no Shop or ECommerce location types available";
                }
                else
                {

                    // Keeps a location only when some UserLocations entry has a LocationId equal
                    // to its Id. This is an inner join on the id, so duplicates in UserLocations
                    // do not duplicate locations.
                    EcomLocations = EcomLocations.Where(item => UserLocations.Any(v => v.LocationId == item.Id)).ToList();

                    if (EcomLocations == null || !EcomLocations.Any())
                    {
                        WarningMessage = "There are currently no ECommerce location types available. However, Access to Shop locations is restricted. Please contact the administration for assistance";
                    }
                    else
                    {
                        WarningMessage = "There are currently no ECommerce location types available but you can choose from shop location types";

                    }

                }


            }

            else
            {
                // Same access filter applied to the ECommerce (or fallback shop) list. An empty
                // result means the user can reach none of them.
                EcomLocations = EcomLocations.Where(item => UserLocations.Any(v=>v.LocationId == item.Id)).ToList();

                if (EcomLocations == null || !EcomLocations.Any())
                {
                    WarningMessage = "Access to ECommerce locations is restricted. Please contact the administration for assistance";


                }
            }

            // The interpolation inserts a literal 0, giving
            // "api/EComProducts/GetAllNewProducts/0", because no location has been chosen yet.
            ProductUrl = ProductUrlBase + $"GetAllNewProducts/{0}";

            // Set only after every await above has finished, so anything gated on it sees the
            // locations, currency and dictionary already loaded.
            IsRender = true;




        }

        /// <summary>
        /// Changing the location hides the download options and clears the option flags and success
        /// message. The user must pass CheckPriceGroup and pick an option again for the new
        /// location.
        /// </summary>
        public void changesInLocation(ChangeEventArgs<short, LocationViewModel> args)
        {
            TargetLocationId = args.Value;
            ShowDownloadsOptions = false;
            ProductOptionSelected = false;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            AllOptionSelected = false;
            ShowSuccessMessage = false;
        }

        /// <summary>
        /// A true result reveals the download options and false opens the warning dialog. Currency
        /// is reloaded either way. The method is async void, so nothing awaits it to trigger a
        /// re-render, and the explicit StateHasChanged at the end is what shows the new flags.
        /// </summary>
        public async void CheckPriceGroup()
        {
            var success = await eComProductsService.CheckPriceGroup(TargetLocationId);
            Currency = await this.ECommerceService.GetCompanyCurrrency();




            if (success)
            {
                ShowDownloadsOptions = true;

            }
            else
            {
                ShowWarningDialogBox = true;

            }

            StateHasChanged();
        }

        /// <summary>
        /// Double-clicking a grid row copies that row into DetailsData and opens the details box.
        /// </summary>
        public void ViewDetails(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EComProductsView> recordClickEventArgs)
        {
            this.DetailsData = recordClickEventArgs.RowData;
            this.ShowDetailsBox = true;
        }
        /// <summary>
        /// Returns defaultValue for null, otherwise the value's ToString. For example,
        /// RenderValue(null, "-") gives "-" and RenderValue(5) gives "5".
        /// </summary>
        private string RenderValue(object value, string defaultValue = "")
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.ToString();
        }


        /// <summary>
        /// Option 1. For location 7 the URL becomes "api/EComProducts/GetAllNewProducts/7". Unlike
        /// the other Retrieve methods, this one also sets AllOptionSelected and clears the other
        /// option flags itself. Exceptions from the refresh are rethrown to the caller.
        /// </summary>
        public async Task RetrieveListOfAllProductsAsync()
        {

            ProductChoosenOption = 1;
            ProductUrl = ProductUrlBase + $"GetAllNewProducts/{TargetLocationId}";

            AllOptionSelected = true;
            ProductOptionSelected = true;
            CategoriesProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ShowSuccessMessage = false;


            try
            {

                // Substitutes a fresh grid object when the reference is null, so the Refresh calls
                // below never run on null.
                if (EComProductsGrid == null) { EComProductsGrid = new SfGrid<EComProductsView>(); }

                await EComProductsGrid.Refresh();
                await EComProductsGrid.Refresh();
            }

            catch (Exception)
            {

                throw;
            }


        }

        /// <summary>
        /// Shows the category picker. Categories are fetched from the service only while the cached
        /// list is empty, so later calls reuse the first non-empty result. The selection defaults
        /// to the first category's Id, or 0 when there are none.
        /// </summary>
        public async Task ListOfCategoriesProducts()
        {

            CategoriesProductOptionSelected = true;
            AllOptionSelected = false;
            ModifiedProductOptionSelected = false;
            ProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ShowSuccessMessage = false;

            if (Categories == null) { Categories = new List<EComCategoriesView>(); }

            if (Categories.Count == 0)
            {
                // If no categories are present, retrieve them from the service
                Categories = (await eComCategoriesService.GetEComCategories()).ToList();
            }
            // Set the first category as the default selection value
            SelectCategoryValue = Categories?.FirstOrDefault()?.Id ?? 0;


        }

        /// <summary>
        /// Option 2, built from the selected category and the location. For example, category 3 and
        /// location 7 give "GetAllNewProductsByCategoryId/3/7". Exceptions during the refresh are
        /// caught and ignored here.
        /// </summary>
        public async Task RetrieveListOfCategoriesProducts()
        {
            ProductChoosenOption = 2;
            ProductOptionSelected = true;
            if (EComProductsGrid == null) { EComProductsGrid = new SfGrid<EComProductsView>(); }

            try
            {
                ProductUrl = ProductUrlBase + $"GetAllNewProductsByCategoryId/{SelectCategoryValue}/{TargetLocationId}";

                await EComProductsGrid.Refresh();
                await EComProductsGrid.Refresh();
            }


            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Only switches the visible inputs to the modified-date range; no data is requested until
        /// RetrieveListOfModifiedProducts runs.
        /// </summary>
        public void ListOfModifiedProducts()
        {
            ModifiedProductOptionSelected = true;
            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            CreatedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ShowSuccessMessage = false;




        }

        /// <summary>
        /// Option 4. Both dates are written as date, 24-hour time and milliseconds, and that text,
        /// spaces and colons included, goes straight into the URL path segments before the location
        /// id.
        /// </summary>
        public async Task RetrieveListOfModifiedProducts()
        {
            ProductChoosenOption = 4;
            ProductOptionSelected = true;
            if (EComProductsGrid == null) { EComProductsGrid = new SfGrid<EComProductsView>(); }

            try
            {
                var modifiedFrom = ModifiedDateFrom.ToString("yyyy-MM-dd HH:mm:ss.fff");
                var modifiedTo = ModifiedDateTo.ToString("yyyy-MM-dd HH:mm:ss.fff");

                ProductUrl = ProductUrlBase + $"GetAllNewProductsByDate/{modifiedFrom}/{modifiedTo}/{TargetLocationId}";

                await EComProductsGrid.Refresh();
                await EComProductsGrid.Refresh();
            }


            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only switches the visible inputs to the created-date range; fetching happens in
        /// RetrieveListOfCreatedProducts.
        /// </summary>
        public void ListOfCreatedProducts()
        {

            CreatedProductOptionSelected = true;

            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            BarcodeProductOptionSelected = false;
            ShowSuccessMessage = false;


        }

        /// <summary>
        /// Option 3, with the same date format as the modified range but a different endpoint.
        /// Refresh exceptions are caught and ignored.
        /// </summary>
        public async Task RetrieveListOfCreatedProducts()
        {
            ProductChoosenOption = 3;

            ProductOptionSelected = true;


            try
            {
                var createdFrom = CreatedDateFrom.ToString("yyyy-MM-dd HH:mm:ss.fff");
                var createdTo = CreatedDateTo.ToString("yyyy-MM-dd HH:mm:ss.fff");

                ProductUrl = ProductUrlBase + $"GetAllNewProductsByDateCreated/{createdFrom}/{createdTo}/{TargetLocationId}";

                await EComProductsGrid.Refresh();
                await EComProductsGrid.Refresh();
            }


            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Clears any earlier barcode so a fresh value is typed before
        /// RetrieveListOfProductsBarcode puts it in the URL.
        /// </summary>
        public void ListOfProductsBarcode()
        {
            BarcodeInput = string.Empty;
            BarcodeProductOptionSelected = true;
            CreatedProductOptionSelected = false;

            AllOptionSelected = false;
            CategoriesProductOptionSelected = false;
            ProductOptionSelected = false;
            ModifiedProductOptionSelected = false;
            ShowSuccessMessage = false;
        }

        /// <summary>
        /// Option 5. The barcode text is placed into the path unchanged, followed by the location
        /// id. The final InvokeAsync(StateHasChanged) re-renders even when the refresh threw and
        /// was swallowed.
        /// </summary>
        public async Task RetrieveListOfProductsBarcode()
        {
            ProductChoosenOption = 5;
            ProductOptionSelected = true;

            try
            {
                ProductUrl = ProductUrlBase + $"GetAllNewProductsByBarcode/{BarcodeInput}/{TargetLocationId}";
                await EComProductsGrid.Refresh();
                await EComProductsGrid.Refresh();
            }


            catch (Exception)
            {

            }

            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// Sends every input, whatever the option. For option 1 the category, dates and barcode
        /// still carry their current values.
        /// </summary>
        public async Task ConfirmDownload()
        {
            ShowSpinnerDialogBox = true;

            // Option 3 sends the created range, and every other option, including 1, 2 and 5,
            // sends the modified range.
            string createdFrom = (ProductChoosenOption == 3 ? CreatedDateFrom : ModifiedDateFrom).ToString("yyyy-MM-dd HH:mm:ss.fff");
            string createdTo = (ProductChoosenOption == 3 ? CreatedDateTo : ModifiedDateTo).ToString("yyyy-MM-dd HH:mm:ss.fff");


            try
            {
                var success = await eComProductsService.AddProduct(ProductChoosenOption, SelectCategoryValue, createdFrom, createdTo, BarcodeInput, TargetLocationId);


                // The spinner is cleared here on a normal return and in the catch block on an
                // exception, so it never stays open after the call ends.
                ShowSpinnerDialogBox = false;
                if (success)
                {
                    ShowSuccessMessage = true;
                }
                else
                {
                    // A false result shows a localized error toast. Its text is looked up by the
                    // English sentence as the key, so a missing entry gives a null message.
                    ToastService.ShowError(langDictionary.GetValueOrDefault("Retrieving products is currently unavailable. Please attempt again later"));
                }


            }
            catch (Exception)
            {

                ShowSpinnerDialogBox = false;
            }

        }



    }

}
