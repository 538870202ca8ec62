/*
 * Runs a page for maintaining cash-flow statement template rows and the accounts linked to each
 * row. On start it loads a text dictionary and then balance types, accounts and statements into
 * the injected CashFlowVm, which owns the list the grid shows. While a row is being edited, the
 * account picker events add or remove account links on that row. The grid's save action posts an
 * add or an edit, reloads the statements and refreshes the grid. A delete request is stopped and
 * sent to a confirmation dialog, and StatementSelected carries the row from ActionBeginHandler to
 * OkClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/CashFlowTemplate")]
    public partial class CashFlowTemplate
    {
        public SfDialog Dialog { get; set; }



        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> Language { get; set; }

        [Inject] private IToastService Toasting { get; set; }
        [Inject] private CashFlowVm CashFlowSt { get; set; }
        [Inject] private LanguageHelper _languageHelper { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [CascadingParameter] public Error Error { get; set; } = new Error();
        public SfGrid<CashFlowStatement> CashFlowGrid { get; set; } = new SfGrid<CashFlowStatement>();
        protected override async Task OnInitializedAsync()
        {

            try
            {
                // Each load is awaited before the next starts, and a failure in any of them skips
                // the rest and goes to the cascading Error component.
                Language = await Dictionary.GetDictionary(164);
                await CashFlowSt.GetBalanceTypes();
                await CashFlowSt.GetAccounts();
                await CashFlowSt.GetCashFlowStatements();
                // Computed once from the freshly loaded statements, so it must follow
                // GetCashFlowStatements; nothing else in this class updates it after a save or
                // delete.
                HeaderStatements = CashFlowSt.CashFlowStatements.Where(x => x.IsHeader).ToList();
            }
            catch (Exception exp)
            {
                await Error.ProcessError(exp, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Called for each grid row; rows whose IsHeader is true get the group-account CSS class so
        /// they can be styled differently from ordinary rows.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<CashFlowStatement> args)
        {
            // disable a rendering flow for a record.
            args.PreventRender= true;

            if (args.Data.IsHeader)
            {
                args.Row.AddClass(new string[] { "group-account"}.AsEnumerable());
            }

        }


        //--------------------------to search grid nom cols------------
        public async void OnInput(InputEventArgs args)
        {
            // Passes the text from each input event to the grid's search across its searchable
            // columns.
            await this.CashFlowGrid.SearchAsync(args.Value);
        }

        private DialogSettings DialogParams = new DialogSettings { Width = "450px", Height = "550px" };

        public int[] SelectedAccounts { get; set; } = new int[0];
        //-------------bind dropdown of select accounts before modal ------------

        public async Task OnValueSelecthandler(SelectEventArgs<AccountCombo> args, CashFlowStatement cashFlowStatement)
        {
            try
            {
                // The account's Id and name come from the picked combo item; no duplicate check is
                // done here, and a null collection throws and is reported through Error.
                cashFlowStatement.CashFlowStatementsAccounts.Add(new CashFlowStatementsAccount
                {
                    AccountId = args.ItemData.Id,
                    AccountName = args.ItemData.AccountName
                });
            }
            catch (Exception exp)
            {
                await Error.ProcessError(exp, _languageHelper.IsRTL);
            }

        }

        public async Task OnValueRemovehandler(RemoveEventArgs<AccountCombo> args, CashFlowStatement cashFlowStatement)
        {
            try
            {
                // A null collection yields null through the null-conditional call, so nothing is
                // removed; otherwise only the first link with a matching AccountId is removed.
                var removed = cashFlowStatement.CashFlowStatementsAccounts?.FirstOrDefault(x => x.AccountId == args.ItemData.Id);
                if (removed != null)
                {
                    cashFlowStatement.CashFlowStatementsAccounts.Remove(removed);
                }

            }
            catch (Exception exp)
            {
                await Error.ProcessError(exp, _languageHelper.IsRTL);
            }
            return;
        }


        public async Task Cancel()
        {
            await this.CashFlowGrid.CloseEditAsync();
        }
        public async Task Save()
        {
            // Ending the edit makes the grid raise a Save action, which ActionBeginHandler turns
            // into an add or edit request.
            await this.CashFlowGrid.EndEditAsync();
        }
        public async void ActionBeginHandler(ActionEventArgs<CashFlowStatement> Args)
        {
            try
            {
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    // Only a save whose Action is "Add" creates a statement; every other save is
                    // sent as an edit.
                    if (Args.Action == "Add")
                    {
                        var message = await CashFlowSt.AddSatatment(Args.Data);
                        Toasting.ShowSuccess(message, null);

                    }
                    else
                    {
                        var message = await CashFlowSt.EditStatement(Args.Data);
                        Toasting.ShowSuccess(message, null);
                    }
                    // Reloading and then refreshing makes the grid show the stored rows rather
                    // than the locally edited copy.
                    await CashFlowSt.GetCashFlowStatements();
                    await CashFlowGrid.Refresh();
                }
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // Cancelling stops the grid from deleting the row itself; the row is deleted
                    // only if the user confirms in the dialog.
                    Args.Cancel = true;
                    StatementSelected = Args.Data;
                    await Dialog.ShowAsync();
                }
            }
            catch (Exception exp)
            {
                await Error.ProcessError(exp, _languageHelper.IsRTL);
            }
            return;
        }


        public CashFlowStatement StatementSelected { get; set; } = new CashFlowStatement();
        public List<CashFlowStatement> HeaderStatements { get; set; } = new List<CashFlowStatement>();
        //-----------------delete confirmation----------
        public async void OkClick()
        {
            // The statement is deleted by its Id and then removed from the in-memory list, so the
            // grid updates without reloading every statement.
            var response = await CashFlowSt.DeleteSatatment(StatementSelected.Id);
            CashFlowSt.CashFlowStatements.Remove(StatementSelected);
            await CashFlowGrid.Refresh();
            await Dialog.HideAsync();
            Toasting.ShowSuccess(response, null);
        }
        public async void CancelClick()
        {
            await Dialog.HideAsync();
        }

        private void ShowReport()
        {
            // Navigates to the CashFlowStatement route without forcing a full page load.
            NavigationManager.NavigateTo($"CashFlowStatement", false, false);
        }
    }
}
