/*
 * Provides an editable grid of reason types. On init it loads translations, reasons, accounts and
 * reason categories, and then hides the spinner. ActionBeginHandler validates saves, creates or
 * updates the reason through the service and reloads Reasons. Deletes are intercepted: the row is
 * held in ReasonTypeToDelete until the confirm modal's answer reaches DeleteConfirmationChanged.
 * The Choose methods and AllowVoucherCreationChanged keep a row's Qty, Stock and Cost flags and
 * its credit account consistent while the row is edited.
 */
using System.Collections.Generic;
using System.Threading.Tasks;


using Blazored.Toast.Services;

using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Modals;

using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Services.InventoryServices;

using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.SingleBarcodeSetup
{
    public class ReasonSetupBase : ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IGrnService GrnService { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        [Inject]
        private IToastService _ToastService { get; set; }

        public List<ReasonTypes> Reasons { get; set; }  = [];

        public List<AccountsShown> Accounts { get; set; } = [];

        public IEnumerable<ReasonTypeCategory> ReasonTypeCategoriesList { get; set; } = new List<ReasonTypeCategory>();

        public string[] InitialGrouping { get; set; } = ["TypeName"];

        public Dictionary<string, string> Dictionary { get; set; } = new ();

        public bool SpinnerVisible { get; set; } = true;

        public bool Render { get; set; }

        public string TranslateTxt(string txt) => Dictionary.GetValueOrDefault(txt);

        public SfGrid<ReasonTypes> ReasonTypesGrid { get; set; } = new SfGrid<ReasonTypes>();

        public DeleteConfirmModal DeleteConfirmation { get; set; } = new DeleteConfirmModal();

        public ReasonTypes ReasonTypeToDelete { get; set; } = new ReasonTypes();

        protected override async Task OnInitializedAsync()
        {

            try
            {
                Dictionary = await DictionaryService.GetDictionary(208);
                Reasons = (await GrnService.GetReasonTypes()).ToList();
                Accounts = (await GrnService.GetAccountsShown()).ToList();
                ReasonTypeCategoriesList = await GrnService.GetReasonTypeCategories();
                // These lines are reached only if all four loads succeed. If any load throws, the
                // catch leaves SpinnerVisible true and Render false.
                SpinnerVisible = false;
                Render = true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Writes the chosen account's Id onto the edited row in place.
        /// </summary>
        public void ChangeCreditAccountWrapper(AccountChartDto accountChartDto, ReasonTypes Curr)
        {
            Curr.CreditAccount = accountChartDto.Id;
        }

        /// <summary>
        /// Each input event runs a grid search with the current text. Because this is async void,
        /// the caller does not wait for the search.
        /// </summary>
        public async void OnInput(InputEventArgs args) => await ReasonTypesGrid.SearchAsync(args.Value);

        public void OnActionComplete(ActionEventArgs<ReasonTypes> args)
        {
            // Lets the grid re-render after each completed action.
            args.PreventRender = false;
        }

        public async void ActionBeginHandler(ActionEventArgs<ReasonTypes> Args)
        {
            if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {


                // Validation runs before any await, so Args.Cancel is set while the grid is still
                // inside this async void handler. After the first await, the grid has already
                // moved on.
                if (!ValidateReasonType(Args.Data))
                {
                    Args.Cancel = true;
                    return;
                }

                // Only Action "Add" creates a record, and any other save is sent as an update.
                // Both paths reload the whole list.
                if (Args.Action == "Add")
                {
                    await GrnService.CreateNewReason(Args.Data);
                    this.Reasons = (await GrnService.GetReasonTypes()).ToList();
                    await this.ReasonTypesGrid.AddRecordAsync();
                }
                else
                {
                    await GrnService.UpdateReason(Args.Data);
                    this.Reasons = (await GrnService.GetReasonTypes()).ToList();
                }
            }


            // A delete request is always cancelled here, so the grid never removes the row itself.
            // The row is stored for DeleteConfirmationChanged to handle.
            if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                DeleteConfirmation?.Show();
                ReasonTypeToDelete = Args.RowData;
                Args.Cancel = true;
            }
           
        }

        public bool ValidateReasonType(ReasonTypes reason)
        {
            // Length counts characters. "Loss" (4) passes, "Dmg" (3) fails, and null or empty also
            // fails.
            if (reason.Reason.IsNullOrEmpty() || reason.Reason?.Length <= 3)
            {
                _ToastService.ShowError(TranslateTxt("Name should be greater than 3 words"));
                return false;
            }
            // A credit account is required only when voucher creation is on.
            if (reason.AllowVoucherCreation)
            {
                if (!reason.CreditAccount.HasValue)
                {
                    _ToastService.ShowError(TranslateTxt("Please choose account first"));
                    return false;
                }
            }

            return true;
        }

        public async Task DeleteReasonType(ReasonTypes reasonType)
        {
            try
            {
                // After a successful delete, the list is reloaded and the pending row is reset. An
                // HttpRequestException is swallowed with no reload or toast and leaves
                // ReasonTypeToDelete as it was. Other exceptions are rethrown.
                await this.GrnService.DeleteReason(reasonType.Id);
                this.Reasons = (await GrnService.GetReasonTypes()).ToList();
                ReasonTypeToDelete = new ReasonTypes();
                _ToastService.ShowSuccess(TranslateTxt("Reason Deleted"));
            }
            catch (System.Net.Http.HttpRequestException)
            {
            }

            catch (Exception)
            {
                throw;
            }
        }

        public async Task DeleteConfirmationChanged(bool deletConfirmed)
        {
            // A false answer leaves ReasonTypeToDelete set until the next delete request
            // overwrites it.
            if (deletConfirmed)
            {
                await this.DeleteReasonType(ReasonTypeToDelete);
            }
        }

        /// <summary>
        /// Choosing none turns Qty and Stock off and Cost on.
        /// </summary>
        public void NoneChoose(ReasonTypes reasonType)
        {
            reasonType.Qty = false;
            reasonType.Stock = false;
            reasonType.Cost = true;
        }

        /// <summary>
        /// Unlike the other two choices, this leaves Cost as it was.
        /// </summary>
        public void StockChoose(ReasonTypes reasonType)
        {
            reasonType.Qty = false;
            reasonType.Stock = true;
        }

        /// <summary>
        /// Qty turns off both Stock and Cost.
        /// </summary>
        public void QtyChoose(ReasonTypes reasonType)
        {
            reasonType.Stock = false;
            reasonType.Qty = true;
            reasonType.Cost = false;
        }

        public void RowBound(RowDataBoundEventArgs<ReasonTypes> args)
        {
            // Only a CSS class is added here. ActionBeginHandler does not itself check
            // IsSystemGenerated.
            if (args.Data.IsSystemGenerated) 
            {
                args.Row.AddClass(["e-removeDeletecommand"]);
            }
        }

        /// <summary>
        /// Id 0 marks a row not yet saved. Id 0 gives the translated "Insert New reason". Id 5 with
        /// Reason "Damage" gives the translated "Edit reason" followed by " (Damage)".
        /// </summary>
        public string GetHeader(ReasonTypes Value) => Value.Id == 0
            ? TranslateTxt("Insert New reason")
            : TranslateTxt("Edit reason") + " (" + Value.Reason + ")";

        public void AllowVoucherCreationChanged(bool check, ReasonTypes reasonTypes)
        {
            // Turning voucher creation off clears the account so no stale value is saved. Turning
            // it on leaves the account unset until one is chosen.
            if (!check)
            {
                reasonTypes.CreditAccount = null;
            }
        }

        public bool DisableCanEditCost(ReasonTypes reason)
        {
            // Cost editing is enabled only when Qty is off and Stock is true. Qty true means
            // disabled, Qty false with Stock true means enabled, and Stock false or null means
            // disabled.
            return reason.Qty == true || reason.Stock != true ;
        }
    }
}
