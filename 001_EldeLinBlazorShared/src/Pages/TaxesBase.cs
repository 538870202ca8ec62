/*
 * Loads the taxes together with the tax types, scopes and accounts that their columns look up,
 * then lets a grid edit them in place. The grid's Save action goes to the service as an add or an
 * update, with the account name copied from the loaded accounts. A Delete action is cancelled and
 * parked in DataToDelete until the confirmation modal answers through Confirmdelete. Labels come
 * from a screen dictionary and fall back to the English key.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Code-behind for the taxes grid: lists the taxes with their type, scope and account, and
    /// stores each add, edit and (confirmed) delete through the taxes service.
    /// </summary>
    public class TaxesBase : ComponentBase
    {
        [Inject] public ITaxesService TaxesService { get; set; }
        [Inject] public ITaxTypesService TaxTypesService { get; set; }
        [Inject] public ITaxScopesService TaxScopesService { get; set; }
        [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [CascadingParameter] public Error Error { get; set; }

        public string ScreenCode { get; set; } = "TXS";
        public int screenid { get; set; } = 312;
        /// <summary>
        /// Set only after every list below has loaded; any failure during loading leaves it false.
        /// </summary>
        public bool Cdic { get; set; }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Has no initializer, so it is null until the taxes load.
        /// </summary>
        public List<TaxesView> TaxesViewModel { get; set; }
        public List<TaxTypesView> TaxTypesView { get; set; } = new List<TaxTypesView>();
        public List<TaxScopesView> TaxScopesView { get; set; } = new List<TaxScopesView>();
        /// <summary>
        /// The liability accounts a tax can be posted to.
        /// </summary>
        public IEnumerable<ReceivablePayableDto> Account { get; set; } = new List<ReceivablePayableDto>();
        public SfGrid<TaxesView> TaxesGrid { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        public TaxesView DataToDelete { get; set; }
        public List<string> ToolbarAdd { get; set; } = new List<string> { "Add" };
        /// <summary>
        /// Written by GetHeaderText, so it holds the right label only after the edit header has
        /// been computed for the current row.
        /// </summary>
        public string SaveTax { get; set; } = string.Empty;

        /// <summary>
        /// The fields of the foreign rows shown in the type and scope columns, in the page's
        /// language.
        /// </summary>
        public string Type => _languageHelper.IsRTL ? "TypeName2" : "TypeName";
        public string Scope => _languageHelper.IsRTL ? "ScopeName2" : "ScopeName";

        /// <summary>
        /// Returns the key itself when the dictionary has no entry, so "Add" stays "Add".
        /// </summary>
        public string Translate(string key) => langDictionary.GetValueOrDefault(key) ?? key;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The loads run in sequence, and the first one that throws skips the rest, so
                // TaxesViewModel can stay null while some lookup lists are already filled.
                langDictionary = await DictionaryService.GetDictionary(screenid) ?? new Dictionary<string, string>();
                TaxTypesView = (await TaxTypesService.GetTaxTypes()).ToList();
                TaxScopesView = (await TaxScopesService.GetTaxScopes()).ToList();
                Account = await ChartOfAccountsService.GetAccountsByType(2) ?? new List<ReceivablePayableDto>();
                TaxesViewModel = (await TaxesService.GetTaxes()).ToList();
                Cdic = true;
            }
            catch (Exception ex)
            {
                if (Error != null)
                {
                    await Error.ProcessError(ex, _languageHelper.IsRTL);
                }
            }
        }

        public string GetHeaderText(TaxesView tax)
        {
            if (tax == null || tax.Id == 0)
            {
                // Sets the save button label as a side effect, in step with the header text.
                SaveTax = Translate("Add");
                return Translate("Add New Tax");
            }
            SaveTax = Translate("Update");
            return Translate("Edit Details");
        }

        public async Task Save()
        {
            // Ending the edit makes the grid raise its Save action, which ActionSaveHandler
            // stores.
            await TaxesGrid.EndEditAsync();
        }

        public async Task Cancel()
        {
            // Closing the edit discards the changes without raising Save.
            await TaxesGrid.CloseEditAsync();
        }

        public async Task ActionSaveHandler(ActionEventArgs<TaxesView> args)
        {
            try
            {
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    // Filling AccountName from the loaded accounts lets the row show the name
                    // without a refetch; an unknown account id gives an empty name.
                    var account = Account.FirstOrDefault(a => a.Id == args.Data.AccountId);
                    args.Data.AccountName = account?.AccountName ?? string.Empty;
                    // The grid reports "Add" for a new row; anything else is treated as an edit of
                    // an existing tax.
                    if (args.Action == "Add")
                    {
                        var added = await TaxesService.AddTax(args.Data);
                        if (added != null)
                        {
                            // The server's id is copied onto the grid row so later edits and
                            // deletes address the stored tax; with no result the row keeps the id
                            // it had.
                            args.Data.Id = added.Id;
                        }
                        toastService.ShowSuccess(Translate("Data was added successfully"));
                    }
                    else
                    {
                        await TaxesService.UpdateTax(args.Data);
                        toastService.ShowSuccess(Translate("Data was updated successfully"));
                    }
                }
                else if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // The row stays until the user confirms; Confirmdelete removes it.
                    args.Cancel = true;
                    DataToDelete = args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception ex)
            {
                // Cancelling on failure keeps the grid as it was, so a failed add is not shown and
                // a failed edit is not kept.
                args.Cancel = true;
                if (Error != null)
                {
                    await Error.ProcessError(ex, _languageHelper.IsRTL);
                }
            }
        }

        public async Task Confirmdelete(bool deleteConfirmed)
        {
            try
            {
                // A refusal, or a call with nothing pending, only closes the modal.
                if (deleteConfirmed && DataToDelete != null)
                {
                    await TaxesService.DeleteTax(DataToDelete.Id);
                    TaxesViewModel.Remove(DataToDelete);
                    DataToDelete = null;
                    // The list was changed behind the grid's back, so the grid is refreshed to
                    // drop the row.
                    await TaxesGrid.Refresh();
                    toastService.ShowSuccess(Translate("Data was deleted successfully"));
                }
                // Reached on both paths; if the service throws, this is skipped, the modal stays
                // open and DataToDelete still holds the row.
                DeleteConfirmation.close();
            }
            catch (Exception ex)
            {
                if (Error != null)
                {
                    await Error.ProcessError(ex, _languageHelper.IsRTL);
                }
            }
        }
    }
}
