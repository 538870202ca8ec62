/*
 * Holds one stock movement line of a product for display. It carries the header and line ids, the
 * location, the quantities and cost figures, and the unit with its ratio. It also carries document
 * details such as type code and id, posting date, reference, approver and draft flag. Every value
 * is set from outside; the class computes nothing.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class AssetsProductHistory
    {
        public int Id { get; set; }
        public int StockHeaderId { get; set; }
        public int? ProductId { get; set; }
        public int? ProductUnitsId { get; set; }
        public string? ProductCode { get; set; }
        public short LocationId { get; set; }
        /// <summary>
        /// StockQuantity and RecievedQty are non-nullable and read 0 when unset; most cost and
        /// amount figures are nullable.
        /// </summary>
        public double StockQuantity { get; set; }
        public double RecievedQty { get; set; }
        public double? Qty { get; set; }
        public double? UnitCost { get; set; }
        public double? TaxAmount { get; set; }
        public double? Net { get; set; }
        public double? FreeOfCost { get; set; }
        public double? DiscountAmount { get; set; }
        public double? AdditionalCost { get; set; }
        public double? LandingCost { get; set; }
        public double? AvgCost { get; set; }
        public string? ProductName { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public string? UnitName { get; set; }
        public double? UnitRatio { get; set; }
        public int? UnitId { get; set; }
        public string? SupplierName { get; set; }
        public string? TargetLocationName { get; set; }
        public string? CurrencyName { get; set; }
        public DateTime? PostingDate { get; set; }
        public string? DocumentTypeCode { get; set; }

        public string? ApprovedByUserName { get; set; }
        public string? ReferenceNumber { get; set; }
        public byte DocumentTypeId { get; set; }
        public bool IsDraft { get; set; }
    }
}
