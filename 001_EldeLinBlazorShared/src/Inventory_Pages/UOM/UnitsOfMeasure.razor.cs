/*
 * Backs a units-of-measure screen with two Syncfusion grids: one for unit categories and one for
 * the units inside each category. OnInitializedAsync loads categories, units, unit types and a
 * translation dictionary into fields. The grid event handlers read these fields for headers,
 * duplicate checks and ratio checks. Saves are checked against the cached lists, sent to the
 * units-of-measure service, and the lists are reloaded in the complete handlers. The grid always
 * cancels a delete request; the delete runs only when ConfirmDelete gets the modal's consent, and
 * deletedDatatype plus the stored row tell it what to delete.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Blazored.Toast.Services;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.helper;
using System.Text.RegularExpressions;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Application.Shared.Extensions;



namespace EldeLin.Blazor.Shared.Inventory_Pages.UOM
{
    using Action = Syncfusion.Blazor.Grids.Action;

    public class UnitsOfMeasureBase : ComponentBase
    {
        [Parameter] public string ModuleCode { get; set; } = string.Empty;
        [CascadingParameter] public Shared.Error Error { get; set; } = new Shared.Error();
        [Inject] IUnitsOfMeasureService UOMService { get; set; }
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Looks the key up in the dictionary loaded at startup; a key that is not there gives
        /// null, so the header or toast text built from it loses that part.
        /// </summary>
        public string Translate(string key)
        {
            return UOMDictionary.GetValueOrDefault(key);
        }
        public Dictionary<string, string> UOMDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Set true only after all four startup loads succeed; if any load throws, it stays false
        /// and the error goes to Error.ProcessError.
        /// </summary>
        public bool dic { get; set; }

        public List<UnitCategoryDto> categories = new List<UnitCategoryDto>();
        public List<UnitOfMeasureDto> units = new List<UnitOfMeasureDto>();
        public List<UnitTypeDto> unitTypes = new List<UnitTypeDto>();

        public SfGrid<UnitOfMeasureDto> unitsGrid { get; set; } = new SfGrid<UnitOfMeasureDto>();
        public SfGrid<UnitCategoryDto> categoryGrid { get; set; } = new SfGrid<UnitCategoryDto>();
        /// <summary>
        /// Holds 'c' or 'u', set when a delete is requested, so ConfirmDelete knows which stored
        /// row to delete; any value other than 'u' takes the category branch.
        /// </summary>
        public char deletedDatatype { get; set; }
        public string deleteMessage { get; set; } = string.Empty;

        public DeleteConfirmModal DeleteConfirmation { get; set; } = new DeleteConfirmModal();

        //Categories
        public string CategoryEditHeader { get; set; } = string.Empty;
        /// <summary>
        /// Holds the category row from the delete request until the confirmation modal answers.
        /// </summary>
        public UnitCategoryDto CategoryToDelete { get; set; } = new UnitCategoryDto();

        //Units
        public string UnitEditHeader { get; set; } = string.Empty;
        /// <summary>
        /// Drives the smaller/bigger header in the unit editor; the handlers set it false for a
        /// unit of type 1 and true otherwise.
        /// </summary>
        public bool baseUnit = true;
        /// <summary>
        /// Set false when the service reports the unit is used by products, so the editor can block
        /// changes to a unit already in use.
        /// </summary>
        public bool EnableUnitEdit = true;
        public UnitOfMeasureDto UnitToDelete { get; set; } = new UnitOfMeasureDto();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                //Get Units
                categories = (await UOMService.GetCategories()).ToList();
                units = (await UOMService.GetUnits()).ToList();
                unitTypes = (await UOMService.getUnitTypes()).ToList();
                // Fetches the translation dictionary with id 27; Translate reads only from this
                // dictionary.
                UOMDictionary = await DictionarySrv.GetDictionary(27);
                dic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        #region categories

        public async Task CategoryEventHandler(ActionEventArgs<UnitCategoryDto> args)
        {

            try
            {
                // These checks are separate ifs, not else-ifs, but each request has one
                // RequestType, so at most one branch runs per event.
                if (args.RequestType.Equals(Action.Add))
                {
                    CategoryEditHeader = Translate("Add a New Units Category");
                    await InvokeAsync(StateHasChanged);
                }
                if (args.RequestType.Equals(Action.BeginEdit))
                {
                    CategoryEditHeader = Translate("Editing") + " " + args.RowData.CategoryName;
                }
                if (args.RequestType.Equals(Action.Save))
                {
                    // The name is normalized before the duplicate check, so the check and the
                    // saved value both use the cleaned text.
                    args.Data.CategoryName = args.Data.CategoryName.RemoveSpecialCharacters(false);

                    // Compares existing names, lowercased and trimmed, against the new name after
                    // the given character range is stripped, and skips the row being edited by Id.
                    // For example, renaming category 4 to its own current name passes, but taking
                    // category 7's name is refused.
                    if (categories.Where(c =>
                            c.CategoryName.ToLower().Trim() == Regex.Replace(args.Data.CategoryName.ToLower().Trim(), @"[ً-ْ]", "") //Arabic Char
                            && c.Id != args.Data.Id).Count() > 0)
                    {
                        ToastService.ShowWarning(Translate("A category with this name already exists"));
                        args.Cancel = true;
                    }
                    else
                    {
                        // A new row arrives with Id 0; any other save is treated as an update of
                        // an existing category.
                        if (args.Action == "Add" && args.Data.Id == 0)
                        {
                            UnitCategoryDto res = await UOMService.CreateCategory(args.Data.CategoryName);
                            await categoryGrid.Refresh();
                            // The server-assigned id is copied into the grid row so later edits
                            // and deletes of that row send the real id.
                            args.Data.Id = res.Id;
                            ToastService.ShowSuccess(Translate("Saved successfully"));
                        }
                        else //Update category
                        {

                            await UOMService.UpdateCategory(args.Data.Id, args.Data.CategoryName);
                            await categoryGrid.UpdateRowAsync(args.RowIndex, args.Data);
                            await categoryGrid.Refresh();
                            ToastService.ShowSuccess(Translate("Saved successfully"));
                        }
                    }
                }
                if (args.RequestType.Equals(Action.Delete))
                {
                    // Cancelling stops the grid from removing the row at once; the actual delete
                    // waits for ConfirmDelete.
                    args.Cancel = true;
                    CategoryToDelete = args.Data;
                    IEnumerable<UnitOfMeasureDto> unitsIn = units.Where(u => u.UnitCategoryId == args.Data.Id);
                    var disableDelete = false;

                    // Any usage count above zero blocks the delete and shows a warning, so the
                    // modal opens only for categories the service reports as unused.
                    if (await UOMService.CheckCategoryUsage(args.Data.Id) > 0)
                    {
                        disableDelete = true;
                    }

                    if (disableDelete)
                    {
                        ToastService.ShowWarning(Translate("Cannot Delete this Category Because one or more of its units has products associated with it"));
                    }
                    else
                    {
                        deletedDatatype = 'c';
                        deleteMessage = Translate("Are you sure you want to delete") + " \"" + args.Data.CategoryName + "\"";
                        DeleteConfirmation.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async Task CategoryCompleteHandler(ActionEventArgs<UnitCategoryDto> arg)
        {
            // After a save, the category list is reloaded so later duplicate checks see the new or
            // renamed category.
            if (arg.RequestType.Equals(Action.Save))
            {
                //Get Units
                categories = (await UOMService.GetCategories()).ToList();
            }
        }
        #endregion

        #region Units
        /// <summary>
        /// Sets the editor header and flags when unit editing starts; categoryId is the category of
        /// the unit grid that raised the event.
        /// </summary>
        public async Task BeginUnitsEdit(BeginEditArgs<UnitOfMeasureDto> args, int categoryId)
        {
            //Get Header for edit or Add
            if (args.RowData.Id == 0) //New unit
            {
                // Assumes categoryId exists in the cached categories; if it does not,
                // FirstOrDefault returns null and reading CategoryName throws.
                var categoryName = categories.FirstOrDefault(u => u.Id == categoryId).CategoryName;
                UnitEditHeader = Translate("New unit in ") + " " + categoryName;
            }
            else
            {
                UnitEditHeader = Translate("Edit Details") + " : " + args.RowData.UnitName;
            }

            //Header for Smaller Or Bigger
            var categoryUnits = units.Where(u => u.UnitCategoryId == categoryId);
            // Where never returns null, so baseUnit ends up true exactly when the row's UnitTypeId
            // is not 1.
            baseUnit = categoryUnits == null ? false : args.RowData.UnitTypeId == 1 ? false : true;

            //Check if The Unit has any product associated with it
            int usage = await UOMService.CheckUnitUsage(args.RowData.Id);
            // A new row has Id 0, and the usage count the service returns for that id decides
            // whether editing is enabled.
            EnableUnitEdit = usage > 0 ? false : true;

        }
        public async Task UnitsEventHandler(ActionEventArgs<UnitOfMeasureDto> args, int categoryId)
        {
            try
            {
                // Built from the cached units list, so the checks below are only as fresh as the
                // last reload in ActionCompleteHandler or ConfirmDelete.
                var categoryUnits = units.Where(u => u.UnitCategoryId == categoryId).ToList();


                if (args.RequestType.Equals(Action.BeginEdit))
                {
                    UnitEditHeader = Translate("Edit Details") + " : " + args.Data.UnitName;
                    //Header for Smaller Or Bigger
                    baseUnit = categoryUnits == null ? false : args.Data.UnitTypeId == 1 ? false : true;

                    //Check if The Unit has any product associated with it
                    int usage = await UOMService.CheckUnitUsage(args.Data.Id);
                    EnableUnitEdit = usage > 0 ? false : true;
                }

                if (args.RequestType.Equals(Action.Add))
                {
                    var categoryName = categories.FirstOrDefault(u => u.Id == categoryId).CategoryName;
                    UnitEditHeader = Translate("New unit in ") + " " + categoryName;
                    EnableUnitEdit = true;

                    // The first unit added to a category becomes its base unit: with no type-1
                    // unit present, the new row gets ratio 1 and type 1. Otherwise it gets type 2.
                    // For example, a category holding only a type-1 "piece" makes the next new
                    // unit type 2.
                    if (categoryUnits == null || !categoryUnits.Any(u => u.UnitTypeId == 1))
                    {
                        args.Data.UnitRatio = 1;
                        args.Data.UnitTypeId = 1;
                        baseUnit = false;
                    }
                    else
                    {
                        baseUnit = true;
                        args.Data.UnitTypeId = 2;
                    }

                    await InvokeAsync(StateHasChanged);

                }
                if (args.RequestType.Equals(Action.Save))
                {

                    //if Unit name & Code are not entered
                    if (args.Data.UnitName.Trim().IsNullOrEmpty() || args.Data.UnitCode.Trim().IsNullOrEmpty())
                    {
                        args.Cancel = true;
                        ToastService.ShowInfo(Translate("Unit Name and Code are required"));
                        return;
                    }

                    //if Two base unit or two units with same ratio are not allowed in the same category
                    var CheckTwoUnits = ((args.Data.UnitRatio == 1 || args.Data.UnitTypeId == 1)
                        && categoryUnits.Any(u => u.UnitTypeId == 1 && u.Id != args.Data.Id));

                    // Rejects two units of the same type with the same ratio, for example two
                    // type-2 units both with ratio 12, excluding the row itself.
                    var CheckRatio =
                        categoryUnits.Any(u => u.UnitTypeId == args.Data.UnitTypeId && u.UnitRatio == args.Data.UnitRatio
                            && u.Id != args.Data.Id);

                    if (CheckTwoUnits || CheckRatio)
                    {
                        args.Cancel = true;
                        ToastService.ShowInfo(Translate("A unit with that ratio already exists"));
                        return;
                    }
                    else
                    {
                        args.Cancel = false;
                        if (args.Action == "Add")
                        {
                            // New units are tied to the category of the grid they were added in
                            // before they are sent to the service.
                            args.Data.UnitCategoryId = categoryId;
                            args.Data.UnitName = Regex.Replace(args.Data.UnitName.Trim(), @"[ً-ْ]", "");
                            await UOMService.CreateUnit(args.Data);
                        }
                        else
                        {

                            await UOMService.UpdateUnit(args.Data);
                            await unitsGrid.UpdateRowAsync(args.RowIndex, args.Data);
                        }
                    }
                }
                if (args.RequestType.Equals(Action.Delete))
                {
                    // As with categories, the grid delete is cancelled and the row is removed only
                    // after confirmation.
                    args.Cancel = true;

                    //Check if The Unit has any product associated with it
                    int usage = await UOMService.CheckUnitUsage(args.Data.Id);
                    if (usage > 0)
                    {
                        ToastService.ShowWarning(Translate("Cannot Delete this unit because it has products/transactions associated with it"));
                    }
                    else
                    {
                        UnitToDelete = args.Data;
                        deletedDatatype = 'u';
                        deleteMessage = Translate("Are you sure you want to delete") + " \"" + args.Data.UnitName + "\"";
                        DeleteConfirmation.Show();

                    }



                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so errors here reach the caller instead of
                // Error.ProcessError as in the category handler.
                throw;
            }



        }

        public async Task ActionCompleteHandler(ActionEventArgs<UnitOfMeasureDto> arg)
        {
            // Reloading units after a save keeps the per-category type and ratio checks current
            // for the next edit.
            if (arg.RequestType.Equals(Action.Save))
            {
                //Get Units
                units = (await UOMService.GetUnits()).ToList();
            }
        }

        #endregion

        #region Deletion
        /// <summary>
        /// Called with the modal's answer; a false answer does nothing, and the stored row and type
        /// stay until the next delete request overwrites them.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                if (deletedDatatype == 'u')
                {
                    // After the delete, the units are reloaded before the grid refresh, so the
                    // grid and the ratio checks both drop the deleted unit.
                    await UOMService.DeleteUnit(UnitToDelete.Id);

                    //Get Units
                    units = (await UOMService.GetUnits()).ToList();

                    ToastService.ShowSuccess(Translate("Deleted successfully"));
                    await unitsGrid.Refresh();
                    DeleteConfirmation.close();
                }
                else
                {
                    await UOMService.DeleteCategory(CategoryToDelete.Id);

                    // Categories are reloaded before the grid is refreshed, so duplicate checks
                    // stop seeing the deleted name.
                    categories = (await UOMService.GetCategories()).ToList();
                    await categoryGrid.Refresh();
                    ToastService.ShowSuccess(Translate("Deleted successfully"));

                    DeleteConfirmation.close();
                }

            }

        }
        #endregion

        /// <summary>
        /// Passes each typed search text straight to the category grid's search.
        /// </summary>
        public async void OnInput(string args)
        {
            await categoryGrid.SearchAsync(args);
        }
    }
}
