/*
 * Fetches a trial balance and derives column totals from it, using the same type both as the
 * holder of the results and as the shape of the server's reply. GetTBReport copies the currency
 * fields from the reply, then either keeps only the PDF when printing, or keeps the lines and
 * works out totals, differences and a status for each column. The injected HttpClientHelper is
 * required before GetTBReport can be called.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The trial balance as last read from api/FinancialReports/TrialBalance: its lines, the totals
    /// of the posting (non-group) accounts for the opening, current and closing columns, and
    /// whether each column balances.
    /// </summary>
    public class TrialBalanceViewModel
    {
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// Leaves httpClientHelper null, so GetTBReport cannot be called on an instance built this
        /// way; GetTBReport builds one when the reply is null.
        /// </summary>
        public TrialBalanceViewModel()
        {
        }

        public TrialBalanceViewModel(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// OpeningClass, CurrentClass and ClosingClass are never set by GetTBReport.
        /// </summary>
        public string ClosingClass { get; set; }
        public decimal ClosingCreditTotal { get; set; }
        public decimal ClosingDebitTotal { get; set; }
        public decimal ClosingDifference { get; set; }
        public string ClosingStatus { get; set; }
        public decimal CreditCurrentTotal { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public string CurrentClass { get; set; }
        public decimal CurrentDifference { get; set; }
        public string CurrentStatus { get; set; }
        public decimal DebitCurrentTotal { get; set; }
        public IEnumerable<TrialBalanceView> Lines { get; set; }
        public string OpeningClass { get; set; }
        public decimal OpeningCreditTotal { get; set; }
        public decimal OpeningDebitTotal { get; set; }
        public decimal OpeningDifference { get; set; }
        public string OpeningStatus { get; set; }
        /// <summary>
        /// Filled only by a print request.
        /// </summary>
        public string pdfBase64 { get; set; }

        /// <summary>Reads the trial balance for the filter; a print request brings the PDF instead of the lines.</summary>
        public async Task GetTBReport(ReportParams reportParameters)
        {
            // A null reply falls back to an empty instance, so the currency fields become null
            // and, on a non-print request, every total is zero.
            var report = await httpClientHelper.Get<TrialBalanceViewModel>("api/FinancialReports/TrialBalance?" + ReportQuery.Of(reportParameters), true)
                ?? new TrialBalanceViewModel();
            CurrencyName = report.CurrencyName;
            CurrencyFormat = report.CurrencyFormat;
            // A print request returns here, so Lines and all totals keep whatever the last
            // non-print call left in them.
            if (reportParameters.PrintReport)
            {
                pdfBase64 = report.pdfBase64;
                return;
            }
            Lines = report.Lines;
            // Only non-group rows are summed. A null Lines gives an empty list, so every total is
            // zero and every status reads Balanced.
            var leaves = (Lines ?? Enumerable.Empty<TrialBalanceView>()).Where(x => !x.IsGroup).ToList();
            OpeningDebitTotal = leaves.Sum(x => x.DebitOpening);
            OpeningCreditTotal = leaves.Sum(x => x.CreditOpening);
            DebitCurrentTotal = leaves.Sum(x => x.DebitCurrent);
            CreditCurrentTotal = leaves.Sum(x => x.CreditCurrent);
            ClosingDebitTotal = leaves.Sum(x => x.DebitClosing);
            ClosingCreditTotal = leaves.Sum(x => x.CreditClosing);
            // Debit minus credit: opening debits of 100 and 40 against credits of 140 give 0.
            OpeningDifference = OpeningDebitTotal - OpeningCreditTotal;
            CurrentDifference = DebitCurrentTotal - CreditCurrentTotal;
            ClosingDifference = ClosingDebitTotal - ClosingCreditTotal;
            // The comparison is exact on decimals, so a difference of 0.01 already reads
            // Unbalanced.
            OpeningStatus = OpeningDifference == 0 ? "Balanced" : "Unbalanced";
            CurrentStatus = CurrentDifference == 0 ? "Balanced" : "Unbalanced";
            ClosingStatus = ClosingDifference == 0 ? "Balanced" : "Unbalanced";
        }
    }
}
