/*
 * Holds one row of the stock balance report. It computes nothing, so Total and Sum keep whatever
 * values the row was filled with.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>A product's stock at a location with its average cost and value.</summary>
    public class StockBalanceReportView
    {
        public short LocationId { get; set; }
        public string LocationName { get; set; }
        public string CategoryName { get; set; }
        public string SKU { get; set; }
        public string Barcode { get; set; }
        public string ProductName { get; set; }
        public string UnitName { get; set; }
        public double Qty { get; set; }
        /// <summary>
        /// AvgCost is nullable, so a row may have no average cost.
        /// </summary>
        public double? AvgCost { get; set; }
        public double Total { get; set; }
        public double Sum { get; set; }
    }
}
