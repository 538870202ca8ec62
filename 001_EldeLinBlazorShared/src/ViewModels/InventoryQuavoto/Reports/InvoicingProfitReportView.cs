/*
 * Holds one row of the invoicing profit report. It computes nothing, so Profit, CostRatio and
 * TotalPercentage are stored as given rather than derived from the other amounts.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>An invoice with its totals, its cost and the profit made on it.</summary>
    public class InvoicingProfitReportView
    {
        public string Invoice { get; set; }
        public DateTime Date { get; set; }
        public string CustomerName { get; set; }
        public double Total { get; set; }
        public double Discount { get; set; }
        public double NetBeforeTax { get; set; }
        public double Tax { get; set; }
        public double NetBill { get; set; }
        public double Cost { get; set; }
        public double Additional { get; set; }
        public double Profit { get; set; }
        public double CostRatio { get; set; }
        public double TotalPercentage { get; set; }
        /// <summary>
        /// The currency name and format string are set on each row, so every row carries its own
        /// currency.
        /// </summary>
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
        public int Id { get; set; }
    }
}
