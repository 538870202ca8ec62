/*
 * Shows a bank or cash account statement in a grid and lets the user mark vouchers as cleared.
 * GetStatement loads the statement and refreshes the grid. Reconcile toggles a voucher's cleared
 * state through the same service and keeps the uncleared balance in step. VoucherDate filtering is
 * replaced by a range from StartDate to EndDate.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.TransactionHeadersParentComponentBase;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public partial class BankStatementComp : ComponentBase
    {
        [Inject] public LanguageHelper languageHelper{ get; set; }

        public BankStatementView bankStatement { get; set; } = new BankStatementView();

        [Parameter] public string Title { get; set; }=string.Empty; 

        [Parameter] public ComanySettings comanySettings { get; set; } = new ComanySettings();
        [Parameter] public Dictionary<string, string> CDictionary { get; set; }
        [Parameter] public bool IsBank { get; set; }

        [Inject] public BankStatementService BankStatementService { get; set; }
        public Syncfusion.Blazor.Grids.SfGrid<BankVoucherView> Grid { get; set; } 
        public int SelectedId { get; set; }
        public bool IsVisible { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// The date range starts from whatever comanySettings holds when the component first
        /// initializes.
        /// </summary>
        protected override void OnInitialized()
        {
            EndDate = comanySettings.EndDate;
            StartDate = comanySettings.StartDate;
        }

        /// <summary>
        /// Builds a new one-item list on each read, so the VoucherDate filter menu offers only
        /// "equal", labelled in Arabic when the layout is right-to-left.
        /// </summary>
        public List<object> CustomIDOperator
        {
            get
            {
                return new List<object>() { new Operators() { Text = languageHelper.IsRTL ? "يساوي" : "Equal", Value = "equal" } };
            }
        }

        public async Task GetStatement(int Id)
        {
            bankStatement = await BankStatementService.GetBankStatement(Id, IsBank);
            // Grid stays null until the grid component has rendered and been bound.
            if(Grid != null)
            {
                await Grid.Refresh();
            } 
        }


        public void HandleRowDoubleClick(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<BankVoucherView> args)
        {
            SelectedId = args.RowData.VoucherHeaderId;
            IsVisible = true;
        }

        public async Task OnActionBeginHandler(Syncfusion.Blazor.Grids.ActionEventArgs<BankVoucherView> args)
        {
            // FilterBefore runs when the column's filter menu is prepared, so only the operator
            // list changes here.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.FilterBefore && args.ColumnName.Equals("VoucherDate"))
            {
                args.FilterOperators = CustomIDOperator;
            }
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Filtering && args.CurrentFilteringColumn == "VoucherDate")
            {
                // Cancelling stops the grid from applying the value the user entered. The
                // conditions added below use StartDate and EndDate instead.
                args.Cancel = true;
                if (this.Grid.FilterSettings.Columns == null)
                {
                    this.Grid.FilterSettings.Columns = new List<Syncfusion.Blazor.Grids.GridFilterColumn>();
                }
                // Dropping earlier VoucherDate entries keeps repeated filtering from stacking
                // extra range conditions.
                if (Grid.FilterSettings.Columns.Count > 0)
                {
                    Grid.FilterSettings.Columns.RemoveAll(c => c.Field == args.CurrentFilteringColumn);
                }
                // Both conditions carry the column's Uid, or an empty string if no column has that
                // field.
                var uid = new String((await this.Grid.GetColumnsAsync()).FirstOrDefault(i => i.Field == args.CurrentFilteringColumn)?.Uid ?? "");
                // Only the upper bound is moved one day later.
                this.Grid.FilterSettings.Columns.Add(new Syncfusion.Blazor.Grids.GridFilterColumn() { Field = args.CurrentFilteringColumn, Operator = Syncfusion.Blazor.Operator.GreaterThanOrEqual, Predicate = "and", Value = StartDate, Uid = uid });
                // With EndDate at midnight on 31 March, the bound becomes midnight on 1 April, so
                // vouchers timed later on 31 March still match.
                this.Grid.FilterSettings.Columns.Add(new Syncfusion.Blazor.Grids.GridFilterColumn() { Field = args.CurrentFilteringColumn, Operator = Syncfusion.Blazor.Operator.LessThanOrEqual, Predicate = "and", Value = EndDate.AddDays(1), Uid = uid });
                await Grid.Refresh();
            }
        }

        public async Task Reconcile(BankVoucherView bankVoucherView)
        {
            try
            {
                // Clearing subtracts Debit minus Credit from UnClearedBalance, and unclearing adds
                // it back. For example, Debit 100 and Credit 0 lowers the balance by 100 when
                // cleared. IsCleared changes before the service call, so if the call throws, the
                // flag stays changed while the balance does not.
                if (!bankVoucherView.IsCleared)
                {
                    bankVoucherView.IsCleared = true;
                    await BankStatementService.ClearVoucher(bankVoucherView);
                    bankStatement.UnClearedBalance -= bankVoucherView.Debit - bankVoucherView.Credit;
                }
                else
                {
                    bankVoucherView.IsCleared = false;
                    await BankStatementService.UnClearVoucher(bankVoucherView);
                    bankStatement.UnClearedBalance += bankVoucherView.Debit - bankVoucherView.Credit;
                }
            }
            catch (Exception )
            {

                throw;
            }
        }
    }
}
