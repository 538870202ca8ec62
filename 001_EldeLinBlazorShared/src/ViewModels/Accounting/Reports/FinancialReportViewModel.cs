namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class FinancialReportViewModel
    {
        public decimal BalanceTotal { get; set; }
        public int CreditTotal { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public int DebitTotal { get; set; }
        public IEnumerable<FinancialReportView> Lines { get; set; }
        public string pdfBase64 { get; set; }
    }
}
