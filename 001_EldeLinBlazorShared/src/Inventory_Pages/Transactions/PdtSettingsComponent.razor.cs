using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;

using Blazored.Toast.Services;

using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;

using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using EldeLin.Blazor.Shared.helper;
using System;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using System.Linq;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    public partial class PdtSettingsComponent
    {
        [Inject]
        public PdtSettingService pdtSettingService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }
        public PdtSettingView PdtSetting { get; set; } = new PdtSettingView();

        /// <summary>
        /// Single Value which contains the StockHeaderId to get its PDT Settings
        /// </summary>
        [Parameter]
        public int StockHeaderId { get; set; }

        /// <summary>
        /// Single Value which when true that means the user can change and edit the PDT Settings
        /// </summary>
        [Parameter]
        public bool EnableEditing { get; set; }

        /// <summary>
        /// Syncfusion Dialog Variable
        /// </summary>
        public SfDialog SettingsDialog { get; set; } = new SfDialog();

        /// <summary>
        /// Syncfusion Grid Variable
        /// </summary>
        public SfGrid<PdtSettingCategoryView> CategoriesGrid { get; set; } = new SfGrid<PdtSettingCategoryView>();

        /// <summary>
        /// Dictionary of English to Arabic Translate of this page
        /// </summary>
        public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Initialized Dictionary Values of the translate Certain English words to Arabic
        /// </summary>
        protected override void OnInitialized()
        {
            // Keys must match the exact strings passed to Translate, including case and spelling.
            Dictionary = new Dictionary<string, string>
            {
                { "User", "المستخدم" },
                { "Product Categories","فئات الصنف" },
                { "PDT Settings", "إعدادات الPDT" },
                { "Search Categories", "البحث عن الفئة" },
                { "Category", "الفئة" },
                { "Include Sub-Categories", "تضمين الفئات الفرعية" },
                { "Category Field is Required", "يجب اختيار فئة" },
                { "User is Required", "يجب اختيار مستخدم" },
                { "Save","حفظ" },
                { "Cancel","الغاء" },
                {"PDT Settings Saved Succesfully","تم حفظ اعدادات الPDT بنجاح" }
            };
        }

        /// <summary>
        /// Opens the Settings Dialog
        /// </summary>
        /// <returns>void</returns>
        public async Task OpenDialog()
        {
            try
            {
                var getStockHeaderSetting = await pdtSettingService.GetPdtSettings(StockHeaderId);
                // When the service returns null, a new setting is created that is already tied to
                // this StockHeaderId, so a later save still knows its stock document.
                PdtSetting = getStockHeaderSetting ?? new PdtSettingView
                {
                    StockHeaderId = StockHeaderId
                };
                // The dialog opens only after PdtSetting is replaced, so the grid and user picker
                // bind to the loaded values.
                await SettingsDialog.ShowAsync();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This is async void, so the grid does not wait for the awaited calls, and an exception
        /// thrown after an await does not return to the caller.
        /// </summary>
        public async void OnActionBegin(ActionEventArgs<PdtSettingCategoryView> args)
        {
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                //we cancel the event and we validate the same fields that exist
                args.Cancel = true;
                // Another row with the same CategoryId but a different TempKey counts as a
                // duplicate. The row being edited is matched by TempKey, so re-saving it does not
                // flag itself. A null list counts as no duplicates.
                var duplicateCategories = PdtSetting.PdtSettingCategories?.Any(p => p.CategoryId == args.Data.CategoryId && p.TempKey != args.Data.TempKey) ?? false;
                // CategoryId 0 means no category was chosen in the combo box. A duplicate gets the
                // same "required" message, and the grid stays in edit mode because Cancel is still
                // true.
                if(args.Data.CategoryId == 0 || duplicateCategories)
                {
                    ToastService.ShowInfo(Translate("Category Field is Required"));
                    return;
                }

                // Cancel is set back to false only after the checks pass, so only a valid row
                // reaches the grid's own save.
                args.Cancel = false;
                // This writes the edited values, including the CategoryName set by the combo box
                // ValueChange, into the row at RowIndex before the grid redraws.
                await CategoriesGrid.SetRowDataAsync(args.RowIndex, args.Data);
                await CategoriesGrid.Refresh();
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete) && PdtSetting.PdtSettingCategories != null)
            {
                // The row is also removed from the bound list itself, so the list sent to
                // UpdatePdtSettings matches what the grid shows.
                PdtSetting.PdtSettingCategories.Remove(args.Data);
                await CategoriesGrid.Refresh();
            }
        }

        /// <summary>
        /// Saves the PDT Settings
        /// </summary>
        /// <returns>void</returns>
        /// <exception cref="Exception"></exception>
        public async void Save()
        {
            try
            {
                // UserId 0 means no user was chosen; the picker receives null in that case.
                // Nothing is sent and the dialog stays open.
                if (PdtSetting.UserId == 0)
                {
                    ToastService.ShowInfo(Translate("User is Required"));
                    return;
                }
                await pdtSettingService.UpdatePdtSettings(PdtSetting);
                ToastService.ShowSuccess(Translate("PDT Settings Saved Succesfully"));
                // The dialog hides only after the update call returns without throwing.
                await SettingsDialog.HideAsync();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cancels Dialog
        /// </summary>
        /// <returns>void</returns>
        public async void Cancel()
        {
            await SettingsDialog.HideAsync();
        }

        /// <summary>
        /// Checks if the Language is Arabic, if yes we check in the dictionary if there is a translated value to the key given and we return the word is Arabic
        /// if no we return the same word.
        /// This is Used to translate from English to Arabic
        /// </summary>
        /// <param name="key"></param>
        /// <returns>the translated text</returns>
        public string Translate(string key)
        {
            // In RTL mode, a key missing from Dictionary returns null, so that label renders
            // empty. In other modes the English key is shown as it is.
            if (_languageHelper.IsRTL)
                return Dictionary.GetValueOrDefault(key);
            return key;
        }

    }
}
