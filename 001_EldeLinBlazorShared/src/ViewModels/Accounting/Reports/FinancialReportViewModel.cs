using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The balance sheet or income statement as last read from api/FinancialReports/FinancialReport:
    /// its lines, currency and, when printing, the PDF; the page sums the totals.
    /// </summary>
    public class FinancialReportViewModel
    {
        private readonly HttpClientHelper httpClientHelper;

        public FinancialReportViewModel()
        {
        }

        public FinancialReportViewModel(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public decimal BalanceTotal { get; set; }
        public decimal CreditTotal { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public decimal DebitTotal { get; set; }
        public IEnumerable<FinancialReportView> Lines { get; set; }
        public string pdfBase64 { get; set; }

        /// <summary>Reads the report for the filter; a print request brings the PDF instead of the lines.</summary>
        public async Task GetTBReport(ReportParams reportParameters)
        {
            var report = await httpClientHelper.Get<FinancialReportViewModel>("api/FinancialReports/FinancialReport?" + ReportQuery.Of(reportParameters), true)
                ?? new FinancialReportViewModel();
            CurrencyName = report.CurrencyName;
            CurrencyFormat = report.CurrencyFormat;
            if (reportParameters.PrintReport)
            {
                pdfBase64 = report.pdfBase64;
                return;
            }
            Lines = report.Lines;
            BalanceTotal = (Lines ?? Enumerable.Empty<FinancialReportView>()).Where(x => !x.IsGroup).Sum(x => x.Balance);
        }
    }
}
