/*
 * One asset within an asset master: its name, barcode, ledger account given by id, code and name,
 * its value and purchase value, the Qty and PossesionQty quantities, its sales tax, and its
 * depreciation amount and dates.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetView
    {
        public string AccountCode { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public string? AssetName { get; set; }
        public decimal AssetValue { get; set; }
        public string Barcode { get; set; }
        public decimal DepreciationAmount { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Both depreciation dates are nullable, so an asset may carry neither of them.
        /// </summary>
        public DateTime? LastDepreciationDate { get; set; }
        public double PossesionQty { get; set; }
        public int? PurchaseValue { get; set; }
        public double Qty { get; set; }
        public decimal? SalesTax { get; set; }
        public DateTime? StartDepreciationDate { get; set; }
    }
}
