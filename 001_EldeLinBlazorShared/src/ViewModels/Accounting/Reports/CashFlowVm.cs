/*
 * Holds the state behind the cash flow screens and loads it from the API through one injected
 * HttpClientHelper. Each Get method replaces one of its lists with the server's reply and puts an
 * empty list in place of a null reply. The template load and the report both fill the same
 * CashFlowStatements list, so whichever runs last decides what it holds. The Add, Edit and Delete
 * methods send a single statement and return a fixed message.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The cash flow statement's template lines and, once run for a period, its amounts; shared by
    /// the template screen and the statement screen through api/CashFlowStatement.
    /// </summary>
    public class CashFlowVm
    {
        private readonly HttpClientHelper httpClientHelper;

        public CashFlowVm(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Null until GetCashFlowStatements or GetCashFlowStatementReport runs; both leave it
        /// non-null afterwards.
        /// </summary>
        public List<CashFlowStatement> CashFlowStatements { get; set; }
        public List<CashFlowBalanceType> CashFlowBalanceTypes { get; set; } = new List<CashFlowBalanceType>();
        public List<AccountCombo> Accounts { get; set; } = new List<AccountCombo>();
        /// <summary>
        /// Only set from outside; no method in this class reads it.
        /// </summary>
        public bool CurrentLangISDefault { get; set; }

        public async Task GetCashFlowStatements()
        {
            // The ?? replaces a null reply with an empty list, so once this call returns the list
            // is not null.
            CashFlowStatements = (await httpClientHelper.Get<List<CashFlowStatement>>("api/CashFlowStatement", true)) ?? new List<CashFlowStatement>();
        }

        public async Task GetBalanceTypes()
        {
            CashFlowBalanceTypes = (await httpClientHelper.Get<List<CashFlowBalanceType>>("api/CashFlowStatement/BalanceTypes", true)) ?? new List<CashFlowBalanceType>();
        }

        public async Task GetAccounts()
        {
            // Fetches leaf accounts, passing an empty search string.
            Accounts = (await httpClientHelper.Get<List<AccountCombo>>("api/ChartOfAccounts/Leaves?SearchString=", true)) ?? new List<AccountCombo>();
        }

        /// <summary>The statement's lines with their amounts for the period and template asked.</summary>
        public async Task GetCashFlowStatementReport(ReportParams reportParams)
        {
            // Dates are sent in yyyy-MM-dd form and the template as a number; for example, a
            // template of 3 sends ReportTemplateId=3. The result replaces whatever template lines
            // were loaded before.
            CashFlowStatements = (await httpClientHelper.Get<List<CashFlowStatement>>(
                $"api/CashFlowStatement/Report?DateFrom={reportParams.DateFrom:yyyy-MM-dd}&DateTo={reportParams.DateTo:yyyy-MM-dd}&ReportTemplateId={reportParams.ReportTemplateId}", true))
                ?? new List<CashFlowStatement>();
        }

        public async Task<string> AddSatatment(CashFlowStatement statement)
        {
            // The reply is discarded. The fixed message is returned only once the call completes,
            // and an exception from the helper reaches the caller with no message.
            await httpClientHelper.Add<CashFlowStatement, CashFlowStatement>("api/CashFlowStatement", statement, true);
            return "Saved Successfully";
        }

        public async Task<string> EditStatement(CashFlowStatement statement)
        {
            // The statement is addressed by its Id; for example, Id 7 goes to
            // api/CashFlowStatement/7.
            await httpClientHelper.Update<CashFlowStatement, CashFlowStatement>($"api/CashFlowStatement/{statement.Id}", statement, true);
            return "Updated Successfully";
        }

        public async Task<string> DeleteSatatment(short id)
        {
            // Returns the fixed message once the delete call completes; nothing from the reply is
            // checked.
            await httpClientHelper.Delete($"api/CashFlowStatement/{id}", true);
            return "Deleted Successfully";
        }
    }
}
