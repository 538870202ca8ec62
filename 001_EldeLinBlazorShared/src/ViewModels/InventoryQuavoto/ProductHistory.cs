/*
 * Holds one stock movement line of a product, plus display totals. It differs from
 * AssetsProductHistory by carrying a package unit type and ratio, company stock, document status,
 * unit ratio and name bounds, and product images. QtyInBase is the only computed member: it turns
 * Qty into base units through the shared InventoryUtilities helper. ProductHistoryTotalsView holds
 * three quantity totals.
 */
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductHistory
    {
        public int Id { get; set; }
        public int StockHeaderId { get; set; }
        public int? ProductId { get; set; }
        public int? ProductUnitsId { get; set; }
        public string? ProductCode { get; set; }
        public short LocationId { get; set; }
        public decimal PackageUnitRatio { get; set; }
        public byte PackageUnitTypeId { get; set; }
        public double StockQuantity { get; set; }
        public double? CompanyStockQty { get; set; }
        public double RecievedQty { get; set; }
        public double Qty { get; set; }
        /// <summary>
        /// Converts Qty from the chosen unit to the base unit using PackageUnitTypeId and
        /// PackageUnitRatio. It is worked out again on each read, and a null result from the helper
        /// reads as 0.
        /// </summary>
        public double QtyInBase => InventoryUtilities.ConvertQtyFromChoosenUnitToBaseUnit(Qty, PackageUnitTypeId, PackageUnitRatio) ?? 0; 
        public double? UnitCost { get; set; } 
        public double? TaxAmount { get; set; }
        public double? Net { get; set; }
        public double? FreeOfCost { get; set; }
        public double? DiscountAmount { get; set; }
        public double? AdditionalCost { get; set; }
        public double? LandingCost { get; set; }
        public double? AvgCost { get; set; }
        public bool IsDraft { get; set; }
        public byte DocumentStatusId { get; set; }
        public string? ProductName { get; set; }
        public double Price { get; set; }
        public double? Amount { get; set; }
        public string? UnitName { get; set; }
        public double? UnitRatio { get; set; }
        public double? UnitRatioMax { get; set; }
        public int? UnitId { get; set; }
        public string? SupplierName { get; set; }
        public string? TargetLocationName { get; set; }
        public string? CurrencyName { get; set; }
        public DateTime? PostingDate { get; set; }
        public string? DocumentTypeCode { get; set; }
        public byte DocumentTypeId { get; set; }
        public string? ApprovedByUserName { get; set; }
        public ICollection<ProductImagesDto> ProductImages { get; set; }
        public string? ReferenceNumber { get; set; }
        /// <summary>
        /// UnitNameBase and UnitNameMax default to "PCs" when no unit name is supplied.
        /// </summary>
        public string UnitNameBase { get; set; } = "PCs";
        public string UnitNameMax { get; set; } = "PCs";
       

    }
    /// <summary>
    /// Holds incoming, outgoing and balance stock quantities as plain values; nothing here derives
    /// one from the others.
    /// </summary>
    public class ProductHistoryTotalsView
    {
        public double incomingQty { get; set; }
        public double outgoingQty { get; set; }
        public double balanceStockqty { get; set; }
    }
}
