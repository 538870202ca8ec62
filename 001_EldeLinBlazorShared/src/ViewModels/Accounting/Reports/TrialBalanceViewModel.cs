namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class TrialBalanceViewModel
    {
        public string ClosingClass { get; set; }
        public decimal ClosingCreditTotal { get; set; }
        public decimal ClosingDebitTotal { get; set; }
        public int ClosingDifference { get; set; }
        public string ClosingStatus { get; set; }
        public decimal CreditCurrentTotal { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public string CurrentClass { get; set; }
        public int CurrentDifference { get; set; }
        public bool CurrentStatus { get; set; }
        public decimal DebitCurrentTotal { get; set; }
        public IEnumerable<TrialBalanceView> Lines { get; set; }
        public string OpeningClass { get; set; }
        public decimal OpeningCreditTotal { get; set; }
        public decimal OpeningDebitTotal { get; set; }
        public int OpeningDifference { get; set; }
        public string OpeningStatus { get; set; }
        public string pdfBase64 { get; set; }
    }
}
