/*
 * Page component that loads product categories, active shifts, company currency, a language
 * dictionary and screen permissions when it initializes, then shows live sales for a chosen shift
 * and category. Nothing is fetched until both a shift and a category above zero are selected. Sold
 * and returned totals are recomputed from each fetched result and can also be raised through the
 * two summing methods.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Grids;
using System.Text.Json;
using EldeLin.Blazor.Shared.helper;
using Newtonsoft.Json;
using EldeLin.Blazor.Shared.PointofSales.Components;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/PosLiveSalesDetails")]
    public partial class PosLiveSalesDetails
    {
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        public List<ProductCategoryView> ProductCategories { get; set; } = new List<ProductCategoryView>();
        public List<ShiftFundsView> ActiveShifts { get; set; } = new List<ShiftFundsView>();
        public SfGrid<PosLiveSalesView> SalesGrid { get; set; } = new SfGrid<PosLiveSalesView>();
        public List<PosLiveSalesView> SalesGridData { get; set; } = new List<PosLiveSalesView>();
        public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();
        [Inject] private LanguageHelper lang { get; set; } = default!;

        #region Dictionary

        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        #endregion Dictionary

        public int SelectValue { get; set; } = 0;
        /// <summary>
        /// Both selections start at values that fail the greater-than-zero check, so no sales fetch
        /// can happen before the user picks a shift and a category.
        /// </summary>
        public int SelectShiftValue { get; set; } = -1;
        public string ProductsURL { get; set; } = string.Empty;
        public double TotalSales { get; set; } = 0;
        public double TotalReturns { get; set; } = 0;

        [Inject] public NavigationManager NavigationManager { get; set; } = default!;


        [Inject] public PosLiveSalesService posLiveSalesService { get; set; } = default!;

        [Inject] public IDictionaryService dictionaryService { get; set; } = default!;
        [Inject] public IAuthService authService1 { get; set; } = default!;

        [Inject] public helper.LanguageHelper _languageHelper { get; set; } = default!;

        public Dictionary<string, string> userPermissions { get; set; }

        /// <summary>
        /// Passed to GetUserScreenPerms to load the permissions for this screen.
        /// </summary>
        public string ModuleCode { get { return "YPMZE"; } }

        public bool ShowProducts { get; set; } = false;

        public bool IsRender { get; set; } = false;


        /// <summary>
        /// IsRender becomes true only after all five awaited calls complete; if any of them throws,
        /// it stays false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await ListOfCategoriesProducts();
            CurrencyFormat = await posLiveSalesService.GetCompanyCurrrency();

            langDictionary = await dictionaryService.GetDictionary(253);
            userPermissions = await authService1.GetUserScreenPerms(ModuleCode);
            IsRender = true;
        }
        public async Task ListOfCategoriesProducts()
        {
            // If either list is null, both lists are replaced with new empty ones. Results are
            // then appended rather than assigned, so calling this method twice duplicates every
            // category and shift.
            if (ProductCategories == null || ActiveShifts == null)
            {
                ProductCategories = new List<ProductCategoryView>();
                ActiveShifts = new List<ShiftFundsView>();
            }
            var Categories = await posLiveSalesService.GetCategories();
            var Shifts = await posLiveSalesService.GetActiveShifts();
            ProductCategories.AddRange(Categories);
            ActiveShifts.AddRange(Shifts);

        }

        public void SumTotalSales(double Sales)
        {
            // Adds to the running total without resetting it; for example, 100 plus a Sales value
            // of 25 gives 125, and StateHasChanged re-renders the page to show it.
            TotalSales = TotalSales + Sales;
            StateHasChanged();
        }

        public void SumTotalReturns(double Returns)
        {
            TotalReturns = TotalReturns + Returns;
            StateHasChanged();
        }
        public async Task RetrieveListOfCategoriesProducts()
        {
            // For example, with the initial SelectShiftValue of -1 the method returns without
            // fetching, even if a category is already selected.
            if (SelectValue <= 0 || SelectShiftValue <= 0)
            {
                return;
            }
            SalesGridData = await posLiveSalesService.GetLiveSalesDetails(SelectShiftValue, SelectValue);
            // Both totals are replaced by sums over the fetched rows, which discards any amounts
            // added through the summing methods. An empty list yields 0 for each.
            TotalSales = SalesGridData.Sum(v => v.SoldAmount);
            TotalReturns = SalesGridData.Sum(v => v.ReturnedAmount);
            StateHasChanged();
            // Any exception from refreshing the grid is swallowed, so ShowProducts is still set to
            // true afterwards.
            try
            {
                if (SalesGrid is null)
                    SalesGrid = new SfGrid<PosLiveSalesView>();
                await SalesGrid.Refresh();
            }
            catch (Exception)
            {

            }

            ShowProducts = true;
        }
    }
}
