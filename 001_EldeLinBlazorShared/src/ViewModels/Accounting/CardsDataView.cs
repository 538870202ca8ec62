/*
 * The dashboard card figures in one currency: the bank and cash amounts, the payables and
 * receivables with their counts, and the due payables and receivables with their counts. It also
 * carries the currency name and a format string for showing them.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CardsDataView
    {
        public double Bank { get; set; }
        public double Cash { get; set; }
        public string Currency { get; set; }
        public string CurrencyFormat { get; set; }
        public double Payables { get; set; }
        public int PayablesCount { get; set; }
        public double PayablesDue { get; set; }
        public int PayablesDueCount { get; set; }
        public double Receivables { get; set; }
        public int ReceivablesCount { get; set; }
        public double ReceivablesDue { get; set; }
        public int ReceivablesDueCount { get; set; }
    }
}
