/*
 * Code-behind for a Blazor page that lists categories with their tax settings in a tree grid and
 * edits one at a time in a dialog. Initialization loads categories, taxes, this screen's text
 * dictionary and the user's permissions, then sets renderPage. EditCategory picks the category and
 * opens the dialog. Save stores the productAccount component first, when it is set, then the
 * category, reloads the list and refreshes the grid. OnSearch runs the grid search and then
 * expands or collapses its rows.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Retail")]
    public partial class CategoryAcc
    {

        [Inject]
        public IProductAccountSetupService ProductAccountSetupService { get; set; }
        [Inject]
        public ITaxesService TaxesService { get; set; }
        [Inject]
        private HttpClient Http { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        private LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject]
        public IAuthService authService { get; set; }

        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        /// <summary>
        /// Passed to DictionaryService to load the text entries that CDictionary lookups such as
        /// "Settings" read.
        /// </summary>
        public int screenid { get; set; } = 166;

        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public bool renderPage { get; set; } = false;

        public bool HasEditPerm { get; set; } = false;


        public Syncfusion.Blazor.TreeGrid.SfTreeGrid<CategoryTaxesDto> CategoriesGrid { get; set; } = new Syncfusion.Blazor.TreeGrid.SfTreeGrid<CategoryTaxesDto>();

        public List<CategoryTaxesDto> CategoriesList { get; set; } = new List<CategoryTaxesDto>();

        public CategoryTaxesDto SelectedCategory { get; set; } = new CategoryTaxesDto();

        public IEnumerable<TaxesView> TaxesDto { get; set; }

        public bool EditDialogOpen { get; set; } = false;

        public string HeaderText { get; set; } = string.Empty;

        private ProductAccountSetupsComp productAccount { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                CategoriesList = await ProductAccountSetupService.GetCategorytaxes();
                TaxesDto = (await TaxesService.GetTaxes()).ToList();
                CDictionary = await DictionaryService.GetDictionary(screenid);
                Perms = await authService.GetUserScreenPerms("ZYTNU");
                // Only the presence of the EDIT key counts; its value is ignored.
                if (Perms.ContainsKey("EDIT")) { HasEditPerm = true; }
                // If any earlier load throws, this line is skipped and renderPage stays false.
                renderPage = true;
            }
            catch (Exception exc)
            {
                // Load failures go to the cascading Error component, along with the current
                // right-to-left flag.
                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        public void EditCategory(CategoryTaxesDto category)
        {
            SelectedCategory = category;
            // The indexer throws KeyNotFoundException if the dictionary has no "Settings" entry.
            // For a category named Drinks whose entry maps to "Settings", the header becomes
            // "Drinks Settings".
            HeaderText = SelectedCategory.CategoryName + " " + CDictionary["Settings"];
            EditDialogOpen = true;
            StateHasChanged();
        }

        public void Products()
        {
            // forceLoad and replace are both false, so navigation stays client-side and adds a
            // history entry.
            NavigationManager.NavigateTo("ProductTaxes", false, false);
        }
        public async Task Save()
        {
            try
            {
                // When productAccount is null, only the category itself is saved.
                if (productAccount != null)
                {
                    // If this throws, the category update and reload are skipped, the dialog stays
                    // open and a warning toast is shown.
                    await productAccount.SaveV2();
                }
                await ProductAccountSetupService.UpdateCategorytaxes(SelectedCategory);
                // The list is fetched again after the update, so the grid shows the stored values
                // before RefreshAsync redraws it.
                CategoriesList = await ProductAccountSetupService.GetCategorytaxes();
                await CategoriesGrid.RefreshAsync();
                EditDialogOpen = false;
                toastService.ShowSuccess(CDictionary["Category was saved successfully"]);
            }
            catch (Exception e)
            {
                toastService.ShowWarning(e.Message);
            }

        }

        public async Task OnSearch(string args)
        {
            try
            {
                // The search runs before the branch, so an empty string also reaches SearchAsync
                // before filtering is cleared and all rows collapse.
                await CategoriesGrid.SearchAsync(args);
                if (string.IsNullOrEmpty(args))
                {
                    await CategoriesGrid.ClearFilteringAsync();
                    await this.CategoriesGrid.CollapseAllAsync();
                    return;
                }
                // A non-empty search expands every row so that matching rows under parent rows are
                // shown.
                await CategoriesGrid.ExpandAllAsync();
            }
            catch (Exception exc)
            {
                toastService.ShowWarning(exc.Message);
            }
        }
    }
}
