/*
 * Stock fields layered on TransactionDetailParent: header and location keys, reason, stock and
 * company quantities, package unit ratio and type, and landing, average and additional cost.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class StockDetailParent : TransactionDetailParent
    {
        public int StockHeaderId { get; set; }
        public byte? ReasonTypeId { get; set; }
        public short LocationId { get; set; }
        public double? StockQuantity { get; set; }
        public double? CompanyStockQty { get; set; }
        /// <summary>
        /// PackageUnitRatio is a decimal while the quantities and costs are doubles, so multiplying
        /// one by the other needs an explicit conversion.
        /// </summary>
        public decimal PackageUnitRatio { get; set; }
        public byte PackageUnitTypeId { get; set; }
        public double? LandingCost { get; set; }
        public double? AvgCost { get; set; }
        public double? AdditionalCost { get; set; }
        public double? EnteredQty { get; set; }
        public double? TaxPercentage { get; set; }
        public virtual Location Location { get; set; }

    }
}
