/*
 * Fetches the ledger lines for one account under report filters and fills in a running balance per
 * account, or requests a printable rendering of the same report. Both calls turn ReportParams into
 * a query string. The two dates go through FormatQueryValue so they are invariant and escaped,
 * while the other values use default interpolation.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    internal class LedgerService : ILedgerService
    {
        private readonly HttpClientHelper httpClientHelper;
        public LedgerService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        /// <summary>
        /// CalculateTotal writes the running balances before the sequence is returned.
        /// </summary>
        public async Task<IEnumerable<LedgerItemVm>> GetLedgers(int accountId, ReportParams reportParams)
        {
            var ledgers = await httpClientHelper.Get<IEnumerable<LedgerItemVm>>($"api/Ledger?accountId={accountId}&IncludeDrafts={reportParams.IncludeDrafts}&CostCentreId={reportParams.CostCentreId}&CostCentreName={reportParams.CostCentreName}&PartnerId={reportParams.PartnerId}&IncludeOpening={reportParams.IncludeOpening}&IncludeForeignNames={reportParams.IncludeForeignNames}&IncludeZeroBalances={reportParams.IncludeZeroBalances}&DateFrom={FormatQueryValue(reportParams.DateFrom)}&DateTo={FormatQueryValue(reportParams.DateTo)}&PrintReport={reportParams.PrintReport}&SearchAccount={reportParams.SearchAccount}",true);
           
            CalculateTotal(ledgers.ToList());
            return ledgers;
        }
        /// <summary>
        /// For each item, sums Balance over the items from the start up to and including that item
        /// that share its AccountId, with positions found by IndexOf. For example, balances A 10, B
        /// 5, A -3 give accumulated values of 10, 5 and 7.
        /// </summary>
        void CalculateTotal(List<LedgerItemVm> LedgerItems)
        {
            foreach (var item in LedgerItems)
            {
                int col = LedgerItems.IndexOf(item);
                item.AccumulatedBalance = LedgerItems
                    .Skip(0)
                    .Take(col + 1)
                    .Where(x => x.AccountId == item.AccountId)
                    .Select(e => e.Balance)
                    .Sum();
            }
        }
        /// <summary>
        /// Unlike GetLedgers, this query has no PartnerId and adds IsLandscape. IsPrint=true is
        /// appended only when IsPrint is true, so null and false both leave it out.
        /// </summary>
        public async Task<object> GetLedgersPrint(int accountId, ReportParams reportParams, bool? IsPrint = false)
        {
           return await httpClientHelper.Get<string>($"api/Ledger?accountId={accountId}&IncludeDrafts={reportParams.IncludeDrafts}&CostCentreId={reportParams.CostCentreId}&CostCentreName={reportParams.CostCentreName}&IncludeOpening={reportParams.IncludeOpening}&IncludeForeignNames={reportParams.IncludeForeignNames}&IncludeZeroBalances={reportParams.IncludeZeroBalances}&DateFrom={FormatQueryValue(reportParams.DateFrom)}&DateTo={FormatQueryValue(reportParams.DateTo)}&PrintReport={reportParams.PrintReport}&SearchAccount={reportParams.SearchAccount}&IsLandscape={reportParams.IsLandscape}" +(IsPrint == true ? "&IsPrint=true" : ""),true);
        }
        /// <summary>
        /// Null becomes an empty value, and a date is rendered with invariant culture and then
        /// percent-encoded.
        /// </summary>
        private static string FormatQueryValue(object? value)
        {
            return Uri.EscapeDataString(Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty);
        }
    }
}
