/*
 * Plain data holder for a product's stock figures: average cost, latest landing, sale and supplier
 * prices, and the quantity at a location.
 */
namespace EldeLin.Application.Shared
{
    public class StockSummary
    {
        public double CompanyAvgCost { get; set; }
        public double LatestLandingCost { get; set; }
        public double LatestSalePrice { get; set; }
        public double LatestSupplierPrice { get; set; }
        public double LocationStockQty { get; set; }
    }
}
