/*
 * Code-behind for the fixed-asset categories page. On init it loads a string dictionary for
 * message texts, the category list and the tax list, then drives a tree grid, an add/edit dialog
 * and a delete dialog. Add, edit, delete and the nested property grid all work on the shared
 * EditingCategory, which OpenEditDialog or ShowDeleteDialog sets before the dialog shows.
 * OkAddChild and OkEdit validate it, call the category service, hide the dialog and reload through
 * RefreshList.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Pages;
using Syncfusion.Blazor.Grids;
using Action = Syncfusion.Blazor.Grids.Action;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.TreeGrid;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.Assets;
using EldeLin.Blazor.Shared.FixedAssets;
using Microsoft.AspNetCore.Components.Forms;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsCategories")]
    [Authorize]
    public partial class AssetsCategories
    {
        [Parameter]
        public int CallerID { get; set; } = 2;

        /// <summary>
        /// Set to true only after all three loads in OnInitializedAsync succeed; if any of them
        /// throws, it stays false.
        /// </summary>
        public bool RenderPage;
        /// <summary>
        /// Holds the category behind the open dialog. In edit mode it is the same instance as the
        /// grid row, so field changes land on that row object before any save.
        /// </summary>
        public AssetCategoryView EditingCategory { get; set; } = new AssetCategoryView();
        public List<TaxesView> taxes { get; set; } = new List<TaxesView>();
        public List<AssetCategoryView> assetCategories { get; set; } = new List<AssetCategoryView>();
        [Inject] private IToastService _ToastService { get; set; }
        [Inject] public IAssetCategoryService _assetCategoryService { get; set; }
        [Inject] public ITaxesService _taxesService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] private LanguageHelper _languageHelper { get; set; }
        [CascadingParameter] public Error Error { get; set; }
        /// <summary>
        /// Grid Component 
        /// </summary>
        public SfTreeGrid<AssetCategoryView> assetCategoryGrid { get; set; } = new SfTreeGrid<AssetCategoryView>();
        /// <summary>
        /// Null unless the account setup component is rendered; OkEdit checks this before saving
        /// through it.
        /// </summary>
        private ProductAccountSetupsComp productAccount { get; set; }

        /// <summary>
        /// True when the dialog was opened for an existing category, false for a new one.
        /// </summary>
        public bool isEdit { get; set; }

        public SfDialog DialogDelete { get; set; } = new SfDialog();
        public SfDialog DialogAdd { get; set; } = new SfDialog();
        public SfGrid<AssetCategoryPropertyVM> CategoryPropertiesGrid { get; set; } = new SfGrid<AssetCategoryPropertyVM>();
        /// <summary>
        /// Null until OnInitializedAsync loads it, so TranslateTxt and the validation messages
        /// depend on that load.
        /// </summary>
        public Dictionary<string, string> FADictionary { get; set; }

        /// <summary>
        /// Returns null for a key the dictionary lacks, so the toast text is then empty instead of
        /// the call failing.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return FADictionary.GetValueOrDefault(Txt);
        }

        /// <summary>
        /// The loads run one after another in this order. Any exception is only written to the
        /// console, and the page is left unrendered.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                FADictionary = await DictionaryService.GetDictionary(132);
                assetCategories = (await _assetCategoryService.GetAssetCategories()).ToList();
                taxes = (await _taxesService.GetTaxes()).ToList();
                RenderPage = true;

                Console.WriteLine("OnInitializedAsync");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Searching runs first. An empty term then clears filtering and collapses the tree.
        /// Otherwise the tree expands so that matches in child rows become visible.
        /// </summary>
        public async void OnSearch(string args)
        {
            await assetCategoryGrid.SearchAsync(args);
            if (string.IsNullOrEmpty(args))
            {
                await assetCategoryGrid.ClearFilteringAsync();
                await assetCategoryGrid.CollapseAllAsync();
            }
            else
            {
                await assetCategoryGrid.ExpandAllAsync();
            }
        }

        /// <summary>
        /// With no category passed it builds a new child of Parent, or a root when Parent is null.
        /// For example, a parent at level 2 gives level 3, and no parent gives level 1. Depreciable
        /// starts as true, so validation requires a useful life unless the user clears it.
        /// </summary>
        private async void OpenEditDialog(AssetCategoryView args = null, AssetCategoryView Parent = null)
        {
            if (args == null)
            {
                EditingCategory = new AssetCategoryView() { ParentId = Parent?.Id, CategoryLevel = (byte)((Parent?.CategoryLevel ?? 0) + 1), Depreciable = true };
                isEdit = false;
            }
            else
            {
                EditingCategory = args;
                isEdit = true;
            }
            await DialogAdd.ShowAsync();
        }

        /// <summary>
        /// When validation fails it returns early, and the dialog stays open for correction.
        /// </summary>
        public async Task OkAddChild()
        {
            Console.WriteLine("OkAddChild");
            if (!ValidateAssetCategory(EditingCategory))
                return;

            await _assetCategoryService.AddAssetCategory(EditingCategory);
            await DialogAdd.HideAsync();
            await RefreshList();
        }

        /// <summary>
        /// The account setup component is saved before the category update. Any exception from
        /// either goes to the cascading Error component along with the current RTL flag.
        /// </summary>
        public async Task OkEdit()
        {
            try
            {
                Console.WriteLine("OkEdit");
                if (!ValidateAssetCategory(EditingCategory))
                    return;
                if (productAccount != null)
                    await productAccount.SaveV2();
                await _assetCategoryService.UpdateAssetCategory(EditingCategory);
                _ToastService.ShowSuccess(TranslateTxt("Edited Successfully"));
                await DialogAdd.HideAsync();
                await RefreshList();
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, this._languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The name and code are trimmed in place on the passed view, and null becomes empty.
        /// Checks run in order, and only the first failure shows a message. For example, a name of
        /// " ab " becomes "ab" with length 2 and is rejected. The code must be exactly 2 characters
        /// after trimming. A depreciable category with UsefulLife 0 is rejected.
        /// </summary>
        public bool ValidateAssetCategory(AssetCategoryView assetCategoryView)
        {
            Console.WriteLine("ValidateAssetCategory");
            assetCategoryView.CategoryName = assetCategoryView.CategoryName?.Trim() ?? "";
            assetCategoryView.CategoryCode = assetCategoryView.CategoryCode?.Trim() ?? "";
            if (assetCategoryView.CategoryName.Length < 3)
            {
                _ToastService.ShowInfo(FADictionary["Please write valid asset category name"]);
                return false;
            }
            else if (assetCategoryView.CategoryCode?.Length != 2)
            {
                _ToastService.ShowInfo(FADictionary["Asset code length should be 2 letters"]);
                return false;
            }
            else if (assetCategoryView.Depreciable && assetCategoryView.UsefulLife == 0)
            {
                _ToastService.ShowInfo(TranslateTxt("You Must specify useful life for Depreciable Categories"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method triggers when we click on delete button 
        /// </summary>
        /// <param name="args"></param>
        private async void ShowDeleteDialog(AssetCategoryView args)
        {
            // Keeps the chosen row so that OkDelete can read its Id after confirmation.
            EditingCategory = args;
            await DialogDelete.ShowAsync();
        }

        /// <summary>
        /// Delete Data from Grid
        /// </summary>
        public async Task OkDelete()
        {
            try
            {
                Console.WriteLine("OkDelete");
                await _assetCategoryService.DeleteAssetCategory(EditingCategory.Id);
                _ToastService.ShowSuccess(FADictionary.GetValueOrDefault(TranslateTxt("Deleted Successfully")));
                await DialogDelete.HideAsync();
                await RefreshList();
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, this._languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Both dialogs are hidden whichever one is open, and no data is reloaded.
        /// </summary>
        public async void CancelClick()
        {
            Console.WriteLine("CancelClick");
            await DialogAdd.HideAsync();
            await DialogDelete.HideAsync();
        }

        /// <summary>
        /// Fetches the whole list again from the service and then refreshes the grid, so it shows
        /// server state after each change.
        /// </summary>
        public async Task RefreshList()
        {
            Console.WriteLine("RefreshList");
            assetCategories = (await _assetCategoryService.GetAssetCategories()).ToList();
            await assetCategoryGrid.RefreshAsync();
        }

        /// <summary>
        /// Handles the nested property grid's actions before it commits them. Added rows get the
        /// edited category's Id. Saves are blocked unless a property is chosen and, for additions,
        /// it is not already in the list. Deleted rows are removed from EditingCategory's property
        /// list.
        /// </summary>
        public void PropertiesBeginHandle(ActionEventArgs<AssetCategoryPropertyVM> args)
        {
            if (args.RequestType.Equals(Action.Add))
            {
                args.Data.AssetCategoryId = EditingCategory.Id;
            }
            if (args.RequestType == Action.Save)
            {
                // Cancelling first means each early return below leaves the save blocked, and only
                // passing paths set Cancel back to false.
                args.Cancel = true;
                if (args.Data.AssetPropertyId == 0)
                {
                    _ToastService.ShowInfo(TranslateTxt("You must select a property"));
                    return;
                }

                if (args.Action == "Add")
                {
                    // With no existing property list there is nothing to duplicate, so the
                    // addition is allowed.
                    if (EditingCategory.AssetCategoryProperties == null)
                    {
                        args.Data.AssetCategoryId = EditingCategory.Id;
                        args.Cancel = false;
                    }
                    else if (EditingCategory.AssetCategoryProperties.Any(p => p.AssetPropertyId == args.Data.AssetPropertyId))
                    {
                        _ToastService.ShowInfo(TranslateTxt("Property is already added"));
                        return;
                    }
                    else
                    {
                        args.Cancel = false;
                    }
                }
                else
                {
                    args.Cancel = false;
                    // Finds the first entry with the same AssetPropertyId and copies IsRequired
                    // onto it. When nothing matches, the save still proceeds.
                    var toUpdate = EditingCategory.AssetCategoryProperties?.FirstOrDefault(p => p.AssetPropertyId == args.Data.AssetPropertyId);
                    if (toUpdate != null)
                    {
                        toUpdate.AssetPropertyId = args.Data.AssetPropertyId;
                        toUpdate.IsRequired = args.Data.IsRequired;
                    }
                }
            }
            if (args.RequestType == Action.Delete)
            {
                if (EditingCategory.AssetCategoryProperties != null)
                    EditingCategory.AssetCategoryProperties.Remove(args.Data);
            }
        }


        /// <summary>
        /// Applies CSS classes per cell, and the classes stack. A root row gets main-Category, and
        /// rows at level 2 and 3 get the sub classes. Every row that is not a group also gets
        /// hideAddButton, so a level-2 leaf row carries both sub-Category and hideAddButton.
        /// </summary>
        public void QueryCellInfoHandler(QueryCellInfoEventArgs<AssetCategoryView> args)
        {
            Console.WriteLine("QueryCellInfoHandler");
            if (args.Data.ParentId == null)
            {
                args.Cell.AddClass(new string[] { "main-Category" });
            }
            if (args.Data.CategoryLevel == 2)
            {
                args.Cell.AddClass(new string[] { "sub-Category" });
            }
            if (args.Data.CategoryLevel == 3)
            {
                args.Cell.AddClass(new string[] { "sub-sub-Category" });
            }
            if (!args.Data.IsGroup)
            {
                args.Cell.AddClass(new string[] { "hideAddButton" });
            }
        }

    }
}
