/*
 * Loads the point-of-sale category list into a tree grid and lets the user search it, open one
 * category for editing, adjust its loyalty points percentage and save it. OnInitializedAsync fills
 * langDictionary and Categories first, then ViewCategory puts a copy of a row in SelectedCategory
 * and shows the info panel. AddPoints keeps SelectedRoyalitypts, the text shown for the points, in
 * step with SelectedCategory and sets ChangeOccured. Update saves, reloads the list and ends with
 * Reset, which clears this shared edit state, as ConfirmCancel also does.
 */
using Blazored.Toast.Services;
using Syncfusion.Blazor.TreeGrid;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
public partial class PosCategories : ComponentBase
{
    #region DependencyInjection


    [Inject]
    public IDictionaryService dictionaryService { get; set; }

    [Inject]
    public LanguageHelper _languageHelper { get; set; }

    [Inject]
    public PosCategoriesService posCategoriesService { get; set; }

    [Inject]
    public IToastService toastService { get; set; }
    #endregion


    #region Fields and properties
    public string Message { get; set; } = string.Empty ;

    public string ErrorMessage { get; set; } = string.Empty ;

    public bool ShowCategoryInfo { get; set; }  = false;

    public string SelectedRoyalitypts { get; set; } = string.Empty;

    public bool IsRender { get; set; } = false;

    public bool ChangeOccured { get; set; } = false;

    public bool ShowCancelConfirmation { get; set; } = false;

    public Dictionary<string, string> langDictionary { get; set; } = new();

    public List<PosCategory> Categories { get; set; } = new();

    public PosCategory SelectedCategory { get; set; } = new();
    public SfTreeGrid<PosCategory> CategoryGrid { get; set; }

    #endregion

    #region LifeCycleMethods
    protected override async Task OnInitializedAsync()
    {

        langDictionary = await dictionaryService.GetDictionary(1331);

        Categories = (await posCategoriesService.GetPosCategories()).ToList();
        // Set only after both the dictionary and the category list have been loaded.
        IsRender = true;

    }
    #endregion

    #region Methods

    public async void CollapseAll()
    {
        await CategoryGrid.CollapseAllAsync();
    }
    /// <summary>
    /// Expands every node before searching for the typed text.
    /// </summary>
    public async void OnInput(InputEventArgs args)
    {
        await CategoryGrid.ExpandAllAsync();
        await CategoryGrid.SearchAsync(args.Value);
       

    }

    public void ViewCategory(PosCategory Category)
    {
        ChangeOccured = false;
        // Edits go to the copy from Clone, so the row in Categories stays as it was until Update
        // reloads the list.
        SelectedCategory = Category.Clone();
         // A null percentage shows as an empty box.
         SelectedRoyalitypts = SelectedCategory.RoyalityPtsPercentage.HasValue ? SelectedCategory.RoyalityPtsPercentage.Value.ToString() : string.Empty;
        ShowCategoryInfo = true;
    }

    public void Reset()
    {
        SelectedCategory = new PosCategory();
        ChangeOccured = false;
        ShowCancelConfirmation = false;
        ShowCategoryInfo = false;
        SelectedRoyalitypts = string.Empty;
    }

    /// <summary>
    /// Empty input sets the percentage to null and leaves ChangeOccured as it was. Parsable input
    /// is capped at 10, so "12.5" becomes 10, with the box text set to "10" and ChangeOccured true.
    /// Unparsable input leaves the percentage unchanged, sets ErrorMessage and clears
    /// ChangeOccured.
    /// </summary>
    public void AddPoints(string Points)
    {
        if (String.IsNullOrEmpty(Points))
        {
            SelectedCategory.RoyalityPtsPercentage = null;
            return;
        }
        else 
        {
                double result;
                if (double.TryParse(Points, out result))
                {
                    if (result > 10)
                    {
                        SelectedRoyalitypts = "10";
                        result = 10;
                        StateHasChanged();
                    }
                    SelectedCategory.RoyalityPtsPercentage = result;
                    ChangeHasOccured();
                    return;
            }
            else {
                ErrorMessage = $"Only numeric values are required for the Loyalty Points fields.";
                // Strips every character except digits and dots, so "1x5" becomes "15", which the
                // check below caps to "10".
                SelectedRoyalitypts = Regex.Replace(Points, @"[^0-9.]", "");
                double res;
                if (double.TryParse(SelectedRoyalitypts, out res))
                {
                    if (!String.IsNullOrEmpty(SelectedRoyalitypts) && res > 10)
                    {
                        SelectedRoyalitypts = "10";
                       
                    }
                }

                 StateHasChanged();
                ChangeOccured = false;
            }
        }
       
    }

    /// <summary>
    /// Only asks for confirmation; the edit is dropped when ConfirmCancel calls Reset.
    /// </summary>
    public void Cancel()
    {
        Message = "Are You Sure? You Want To Discard The Changes.";
        ShowCancelConfirmation = true;
    }

    public void ConfirmCancel() => Reset();
    public async Task Update()
    {
        // A blank name sets ErrorMessage and returns before anything is saved.
        if (string.IsNullOrEmpty(SelectedCategory.PosCategoryName ))
        {
            ErrorMessage = $"All Fields With (*) Are Required";
            return;
        }
        await posCategoriesService.UpdatePosCategories(SelectedCategory);
        Categories = (await posCategoriesService.GetPosCategories()).ToList();
        // Any exception from the grid calls is ignored, so the reset and the success toast still
        // follow once the save and reload have run.
        try 
        {
            await CategoryGrid.RefreshAsync();
            await CategoryGrid.RefreshAsync();
            await CategoryGrid.CollapseAllAsync();
        }
        catch(Exception)
        {
            
        }
        Reset();
        // The toast text is looked up by its English key in langDictionary; a missing key yields
        // null.
        toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));

    }

    public void ChangeHasOccured()
    {
        ChangeOccured = true;
    }
    #endregion





}
