/*
 * Backs a page that lists cash funds in a Syncfusion grid and writes changes through the injected
 * CashFundsView service. On initialization it loads the fund list and the accounts of type 1, and
 * offers the Add toolbar item only when the permissions allow it. Save and Cancel end or close the
 * grid edit. The grid's action-begin handler validates new records, calls the service's Add,
 * Update or Delete, then reloads CashFundsViews and updates the grid. GetHeaderText also sets
 * SaveButtonText, so the button label follows whichever dialog title was last built.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Neodynamic.Blazor.JSPrintManager;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.XlsIO;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public partial class CashFunds
    {
        [Inject]
        LanguageHelper _languageHelper { get; set; }
        [Inject]
        CashFundsView _CashFundsView { get; set; }

        public SfGrid<CashFundsView>? Cashgrid { get; set; }
        public int screenid { get; set; } = 66;
        public CashFundsView CashFund { get; set; } = new CashFundsView();
        [CascadingParameter]
        public Shared.Error? Error { get; set; } = new Shared.Error();
        public string SaveButtonText { get; set; } = string.Empty;

        public IEnumerable<CashFundsView>? CashFundsViews { get; set; }
        public IEnumerable<ReceivablePayableDto>? Account { get; set; }
        public List<string> ToolbarAdd { get; set; } = new List<string>();
        [Inject]
        public IChartOfAccountsService? ChartOfAccountsService { get; set; } 

        [Inject]
        public IToastService toastService { get; set; }
        [Parameter]
        public Dictionary<string, string>? CDictionary { get; set; }
        [Parameter]
        public bool rendbank { get; set; }

        [Parameter]
        public Dictionary<string, string>? Perms { get; set; }
        protected override async Task OnInitializedAsync()
        {
            CashFundsViews = await _CashFundsView.GetCashFunds();
            Account = await ChartOfAccountsService!.GetAccountsByType(1);

            // The Add toolbar item appears only when Perms has an "ADD" key; otherwise ToolbarAdd
            // stays empty and the grid shows no add button.
            if (Perms.ContainsKey("ADD"))
            {
                ToolbarAdd.Add("Add");
            }
        }

        public async Task Cancel()
        {
            await Cashgrid!.CloseEditAsync();
        }

        public async Task Save()
        {
            await Cashgrid!.EndEditAsync();
        }

        public string GetHeaderText(CashFundsView cashFundsView)
        {
            // An Id of 0 marks an unsaved record, so the title and button use the "Add" texts.
            // Otherwise the title is the "Edit" text, a space and the fund name, e.g. "Edit" and
            // "Main" give "Edit Main".
            if (cashFundsView.Id == 0)
            {
                SaveButtonText = CDictionary!.GetValueOrDefault("Add");
                return CDictionary["Add New CashFund"];
            }
            SaveButtonText = CDictionary!.GetValueOrDefault("Update");
            return CDictionary!["Edit"] + " " + cashFundsView.CashFundName;
        }

        /// <summary>
        /// Runs before the grid applies a save or delete, so setting Args.Cancel keeps the grid
        /// from committing the row.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<CashFundsView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    // Only new records are validated; the update branch below saves without these
                    // checks.
                    if (Args.Action == "Add")
                    {
                        // The duplicate check compares against the list loaded in memory, and both
                        // checks run before returning, so one attempt can show both warnings.
                        if (CashFundsViews.Any(x => x.ShortCode == Args.Data.ShortCode))
                        {
                            Args.Cancel = true;
                            toastService.ShowWarning(CDictionary!["Code already exists"]);

                        }
                        // Both 0 and null count as no account chosen.
                        if (Args.Data.AccountId == 0 || Args.Data.AccountId == null)
                        {
                            Args.Cancel = true;
                            toastService.ShowWarning(CDictionary!["Account is required"]);
                        }
                        if (Args.Cancel)
                        {
                            return;
                        }

                        await _CashFundsView.Add(Args.Data);
                        // Reloading the list keeps later duplicate-code checks aware of the record
                        // just added.
                        CashFundsViews = await _CashFundsView.GetCashFunds();
                        await Cashgrid!.AddRecordAsync();
                    }
                    else
                    {
                        await _CashFundsView.Update(Args.Data);
                        CashFundsViews = await _CashFundsView.GetCashFunds();
                        await Cashgrid!.UpdateRowAsync(Args.RowIndex, Args.Data);
                    }

                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Deletes by Id, then reloads the list and refreshes the grid so the removed
                    // row disappears.
                    await _CashFundsView.Delete(Args.Data.Id);
                    CashFundsViews = await _CashFundsView.GetCashFunds();
                    await Cashgrid!.Refresh();
                }



            }
            catch (Exception Exception)
            {
                // Any failure in the service calls or grid updates goes to the cascading Error
                // component, along with the current right-to-left setting.
                await Error!.ProcessError(Exception, _languageHelper.IsRTL);
            }
        }
    }
}
