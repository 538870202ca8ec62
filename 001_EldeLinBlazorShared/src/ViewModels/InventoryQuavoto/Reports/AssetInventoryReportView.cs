/*
 * One row of the asset inventory report, carrying the asset's quantities, cost, currency display
 * values, and the transaction's reference, supplier, date and location.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>An asset's stock over the report period: opening, in, out and closing quantities, with its cost.</summary>
    public class AssetInventoryReportView
    {
        public string Category { get; set; }
        public string ProductName { get; set; }
        public string Unit { get; set; }
        public double Opening { get; set; }
        public double In { get; set; }
        public double Out { get; set; }
        /// <summary>
        /// Closing is a stored value; nothing here derives it from Opening, In and Out.
        /// </summary>
        public double Closing { get; set; }
        public double UnitCost { get; set; }
        /// <summary>
        /// TotalCost is stored as given and is not computed from UnitCost; the currency name and
        /// format are repeated on each row.
        /// </summary>
        public double TotalCost { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyFormat { get; set; }
        public string Reference { get; set; }
        public string SupplierName { get; set; }
        public DateTime TransactionDate { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// AssetId is the only id on the row.
        /// </summary>
        public int AssetId { get; set; }
    }
}
