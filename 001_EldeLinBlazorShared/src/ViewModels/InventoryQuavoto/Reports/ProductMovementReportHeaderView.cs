/*
 * Header block of the product movement report: the product, location and unit, the currency, and
 * the purchase price figures.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    public class ProductMovementReportHeaderView
    {
        /// <summary>
        /// The price figures are nullable, so any of them may be absent.
        /// </summary>
        public double? AveragePurchase { get; set; }
        public string CurrencyFormat { get; set; }
        public string CurrencyName { get; set; }
        public double? HighestPurchase { get; set; }
        public double? LastPrice { get; set; }
        public string LocationName { get; set; }
        public double? LowestPurchase { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
    }
}
