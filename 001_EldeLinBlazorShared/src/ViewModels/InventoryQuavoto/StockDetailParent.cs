/*
 * A stock transaction line that adds package unit, location, reason, stock and cost fields to
 * TransactionDetailParentView, along with unit conversions. The converted properties and the price
 * methods all go through InventoryUtilities with PackageUnitTypeId and PackageUnitRatio, and they
 * are recomputed on every read. Those two fields must therefore hold the line's current unit
 * before any result is used. CopyStockDetail overwrites this line with another line's values,
 * including inherited ones.
 */
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

public class StockDetailParent : TransactionDetailParentView
{  
    public decimal PackageUnitRatio { get; set; } 
    public byte PackageUnitTypeId { get; set; }

    public int StockHeaderId { get; set; }
    public short LocationId { get; set; } 
    /// <summary>
    /// Nullable, but starts at 0 rather than null.
    /// </summary>
    public byte? ReasonTypeId { get; set; } = 0;
    public bool IsFoc { get; set; }
    public double StockQuantity { get; set; }
    /// <summary>
    /// Uses the same conversion direction as ConvertPriceFromChosenUnitToBase, then rounds down to
    /// a whole number. A null conversion becomes 0 before flooring, so in practice this never
    /// returns null.
    /// </summary>
    public double? StockQuantityConverted => Math.Floor((InventoryUtilities.ConvertUnit(isFromBaseUnitToDestination:false, StockQuantity, PackageUnitTypeId, PackageUnitRatio)).GetValueOrDefault());    
    public double PackageUnits { get; set; } = 1;
    public double? OrderedQty { get; set; } 
    public bool? IsNegative { get; set; } = false; 
    public double? AdditionalCost { get; set; } 
    public double? AvgCost { get; set; } 
    /// <summary>
    /// Converts in the opposite direction to StockQuantityConverted and is neither floored nor
    /// defaulted, so whatever ConvertUnit returns for a null AvgCost comes through unchanged.
    /// </summary>
    public double? AvgCostConverted => InventoryUtilities.ConvertUnit(isFromBaseUnitToDestination: true, AvgCost, PackageUnitTypeId, PackageUnitRatio); 
    public double? LandingCost { get; set; } = 0; 
    public double? QtyDifference { get; set; }
    public double TotalCost { get; set; } 

    /// <summary>
    /// Fields not assigned here (StockHeaderId, IsNegative, AdditionalCost, LandingCost) keep this
    /// line's own values. Some fields are set twice from the same source. OrderedQty is first set
    /// from the source's Qty and then from its OrderedQty, so it ends up as the source's
    /// OrderedQty.
    /// </summary>
    public void CopyStockDetail(StockDetailParent grnDetail)
    {
        Qty = grnDetail.Qty;
        UnitCost = grnDetail.UnitCost;
        OrderedQty = grnDetail.Qty;
        Amount = grnDetail.Amount;
        AvgCost = grnDetail.AvgCost;
        CurrencyRate = grnDetail.CurrencyRate;
        DiscountAmount = grnDetail.DiscountAmount;
        DiscountPercentage = grnDetail.DiscountPercentage;
        ExactQty = grnDetail.ExactQty;
        FreeOfCost = grnDetail.FreeOfCost;
        FxNet = grnDetail.FxNet;
        ProductName = grnDetail.ProductName;
        ProductCode = grnDetail.ProductCode;
        ProductCodeTypeId = grnDetail.ProductCodeTypeId;
        PackageUnitRatio = grnDetail.PackageUnitRatio;
        PackageUnitTypeId = grnDetail.PackageUnitTypeId;
        HasProduct = grnDetail.HasProduct;
        IsFoc = grnDetail.IsFoc;
        PackageUnits = grnDetail.PackageUnits;
        LocationId = grnDetail.LocationId;
        Net = grnDetail.Net;
        OrderedQty = grnDetail.OrderedQty;
        PackageUnitRatio = grnDetail.PackageUnitRatio;
        PackageUnits = grnDetail.PackageUnits;
        PackageUnitTypeId = grnDetail.PackageUnitTypeId;
        Price = grnDetail.Price;
        ProductCode = grnDetail.ProductCode;
        ProductCodeTypeId = grnDetail.ProductCodeTypeId;
        ProductId = grnDetail.ProductId;
        ProductName = grnDetail.ProductName;
        Qty = grnDetail.Qty;
        QtyDifference = grnDetail.QtyDifference;
        ReasonTypeId = grnDetail.ReasonTypeId;
        StockQuantity = grnDetail.StockQuantity;
        TaxPercentage = grnDetail.TaxPercentage;
        TotalCost = grnDetail.TotalCost;
        UnitCost = grnDetail.UnitCost;
        UnitOfMeasuresId = grnDetail.UnitOfMeasuresId;
    }

    /// <summary>A price per chosen unit as a price per base unit (a pack of 12 at 24 gives 2).</summary>
    public double ConvertPriceFromChosenUnitToBase(double price) =>
        InventoryUtilities.ConvertUnit(isFromBaseUnitToDestination: false, price, PackageUnitTypeId, PackageUnitRatio) ?? 0;

    /// <summary>A price per base unit as a price per chosen unit (2 a piece gives 24 a pack of 12).</summary>
    public double ConvertPriceFromBaseUnitToChosenUnit(double price) =>
        InventoryUtilities.ConvertPriceFromBaseUnitToChoosenUnit(price, PackageUnitTypeId, PackageUnitRatio) ?? 0;

    /// <summary>
    /// A price per the previously chosen unit (its type and ratio given) as a price per the unit
    /// now chosen, through the base unit.
    /// </summary>
    public double ConvertPriceFromChoosenUnitToOtherChosenUnit(double price, byte prevUnitTypeId, decimal prevUnitRatio)
    {
        // Converts into the base unit using the previous unit, then out using the current one.
        // Following the summaries above, 24 per pack of 12 becomes 2 per piece, and then 12 per
        // pack of 6. A null base price is treated as 0.
        var basePrice = InventoryUtilities.ConvertUnit(isFromBaseUnitToDestination: false, price, prevUnitTypeId, prevUnitRatio);
        return ConvertPriceFromBaseUnitToChosenUnit(basePrice ?? 0);
    }
}
