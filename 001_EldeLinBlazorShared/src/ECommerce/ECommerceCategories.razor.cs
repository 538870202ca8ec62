/*
 * Code-behind for a page that lists e-commerce categories in a tree grid and edits one at a time.
 * Startup loads a localized string dictionary and the category list. ViewCategory fills
 * SelectedCategory for an edit panel, and the name and loyalty-point handlers validate input and
 * set ChangeOccured. Update saves that one category, while UpdateAllCategories calls the service's
 * add operation behind a spinner. Both then reload Categories, refresh the grid and end in Reset,
 * which clears the edit state they share.
 */
using Blazored.Toast.Services;
using ISO3166;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Neodynamic.Blazor.JSPrintManager;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.TreeGrid;
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.ECommerce
{
    [Authorize]
    public partial class ECommerceCategories : ComponentBase
    {
        [Inject]public IDictionaryService dictionaryService { get; set;}
        [Inject]public LanguageHelper _languageHelper { get; set;}
        [Inject]public EComCategoriesService eComCategoriesService { get; set;}
        [Inject] public IToastService toastService { get; set; }
        public string Message { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
        public string SelectedRoyalitypts { get; set; } = string.Empty;
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public bool ShowCategoryInfo { get; set; }
        public bool ShowUpdateAllCategories { get; set; }
        public List<EComCategoriesView> Categories  { get; set; } = new();
        public EComCategoriesView SelectedCategory { get; set; } = new EComCategoriesView();
        public bool IsRender { get; set; }
        public bool ChangeOccured { get; set; }
        public bool ShowCancelConfirmation { get; set; }
        public SfTreeGrid<EComCategoriesView> CategoryGrid { get; set; }

        //-------->  Spinner display    <--------
        public bool ShowSpinnerDialogBox { get; set; }

        //======================= Events ===============================
        protected override async Task OnInitializedAsync()
        {

            // The dictionary's values are looked up later by English sentence keys for toast
            // messages. IsRender turns true only after both awaits finish.
            langDictionary = await dictionaryService.GetDictionary(1356);
            Categories = (await eComCategoriesService.GetEComCategories()).ToList();

            IsRender = true;
        }

        public async void CollapseAll()
        {
            await CategoryGrid.CollapseAllAsync();
        }
        /// <summary>
        /// Every node is expanded before the search runs, so the search is applied to a fully
        /// expanded tree.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await CategoryGrid.ExpandAllAsync();
            await CategoryGrid.SearchAsync(args.Value);
        }
        public void ViewCategory(EComCategoriesView Category)
        {
            ChangeOccured = false;
            // The edit panel works on the object returned by Clone, not on the grid row passed in.
            // Cancel can then drop edits through Reset without touching the row.
            SelectedCategory = Category.Clone();
            // The nullable percentage becomes the text box string, for example 2.5 gives "2.5" and
            // null gives "".
            SelectedRoyalitypts = SelectedCategory.RoyalityPtsPercentage.HasValue ?  SelectedCategory.RoyalityPtsPercentage.Value.ToString() : string.Empty;
            // The temporary flag starts from IsDisabled; nothing in this class writes it back to
            // SelectedCategory.
            TempIsCategoryActivated = SelectedCategory.IsDisabled;
            ErrorMessage = string.Empty;
            ShowCategoryInfo = true;
        }

        /// <summary>
        /// Returns to the no-selection state. ConfirmCancel, Update and UpdateAllCategories all end
        /// here.
        /// </summary>
        public void Reset()
        {
            SelectedCategory = new EComCategoriesView();
            ChangeOccured = false;
            ShowCancelConfirmation = false;
            ShowCategoryInfo = false;
            SelectedRoyalitypts = string.Empty;
        }

        /// <summary>
        /// Caps the value at 10 and only marks a change when the text parses. Examples: "" sets the
        /// value to null and leaves ChangeOccured unchanged. "12" sets the text to "10" and the
        /// value to 10. "1a2" fails to parse, so it shows the error, strips the text to "12" and
        /// then caps it to "10". In that case the stored value stays as it was and ChangeOccured
        /// becomes false.
        /// </summary>
        public void AddPoints(string Points)
        {
            if(string.IsNullOrEmpty (Points))
            {
                SelectedCategory.RoyalityPtsPercentage = null;
                return;
            }

            double Num;
            if(double.TryParse(Points,out Num))
            {
                if (Num > 10)
                {
                    SelectedRoyalitypts = "10";
                    Num = 10;
                    StateHasChanged();
                }

                SelectedCategory.RoyalityPtsPercentage = Num;
                ChangeHasOccured();
            }
            else
            {
                ErrorMessage = "Only numeric values are required for the Loyalty Points fields.";

                // Remove non-numeric characters from input
                SelectedRoyalitypts = Regex.Replace(Points, @"[^0-9.]", "");
                if (double.TryParse(SelectedRoyalitypts, out var numericValue) && !string.IsNullOrEmpty(SelectedRoyalitypts) && numericValue > 10)
                {
                    SelectedRoyalitypts = "10";
                }
                StateHasChanged();
                ChangeOccured = false;
            }
           
        }

        public void Cancel() { ShowCancelConfirmation = true; }
        public void ConfirmCancel() { Reset(); }
        /// <summary>
        /// A blank name stops here without any service call. Otherwise the category is saved and
        /// the whole list is reloaded, so the grid shows server data.
        /// </summary>
        public async Task Update()
        {
            if (string.IsNullOrEmpty(SelectedCategory.EComCategoryName))
            {
                ErrorMessage = "All Fields With (*) Are Required";
                return;
            }

            await eComCategoriesService.UpdateEComCategories(SelectedCategory);

            Categories = (await eComCategoriesService.GetEComCategories()).ToList();

            // Exceptions from the grid calls are caught here, so Reset and the success toast still
            // run after a save.
            try
            {
                await CategoryGrid.RefreshAsync();
                await CategoryGrid.RefreshAsync();
                await InvokeAsync(StateHasChanged);
                await CategoryGrid.CollapseAllAsync();
            }
            catch (Exception)
            { }

            Reset();
            // GetValueOrDefault returns null when the key is missing from the loaded dictionary.
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
        }

        /// <summary>
        /// An exception from AddEComCategories or the reload reaches the outer catch, which hides
        /// the spinner and shows an error toast. In that case Reset is skipped and the edit state
        /// stays as it was.
        /// </summary>
        public async Task UpdateAllCategories()
        {
           
            try
            {
                ShowSpinnerDialogBox = true;
                await eComCategoriesService.AddEComCategories();

                Categories = (await eComCategoriesService.GetEComCategories()).ToList();

                // Grid refresh failures are absorbed here, so they do not turn a completed save
                // into the error toast.
                try
                {
                    await CategoryGrid.RefreshAsync();
                    await CategoryGrid.RefreshAsync();
                    await InvokeAsync(StateHasChanged);
                    await CategoryGrid.CollapseAllAsync();
                }
                catch (Exception)
                { }
                
                Reset();

                ShowSpinnerDialogBox = false;
                toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
                
            }
            catch
            {
                ShowSpinnerDialogBox = false;
                toastService.ShowError(langDictionary.GetValueOrDefault("Retrieving categories is currently unavailable. Please attempt again later"));
            }
            
        }

        public void ChangeHasOccured(){ ChangeOccured = true;}
        /// <summary>
        /// An empty name clears ChangeOccured but keeps the previous name on SelectedCategory. A
        /// value such as "  Shoes " is stored as "Shoes".
        /// </summary>
        public void Changehappend(string Name)
        {
            if(string.IsNullOrEmpty(Name))
            {
                ChangeOccured = false;
                return;
            }
            SelectedCategory.EComCategoryName = Name.Trim();
            ChangeOccured = true;
        }

        public bool TempIsCategoryActivated { get; set; }

    }
}
