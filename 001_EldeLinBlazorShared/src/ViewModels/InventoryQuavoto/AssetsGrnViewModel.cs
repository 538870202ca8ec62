/*
 * Models an asset goods-received document for the UI. AssetsGrnHeader holds the header fields and
 * a list of AssetsGrnDetail lines. Its totals are read-only projections, recomputed from those
 * lines and from AdditionalCosts on every get. The computed properties have empty setters, so any
 * value assigned to them is dropped. GetProductQty and GetReferenceDetail look up lines by
 * product, and the clone methods return shallow copies that still share their lists with the
 * source.
 */
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

public class AssetsGrnHeader: TransactionHeaderParentView
{
    // CRUD ✔
    public DateTime? PostingDate { get; set; }

    public string Reason { get; set; }
    public byte? ReasonTypeId { get; set; } = 1;
    // extra CRUD properties
    public bool? SourceType { get; set; } = false;
    public decimal? CurrencyRate { get; set; }

    public bool IsItOutgoing { get; set; }
    public bool canadd { get; set; } = true;
    public  bool caneditsource { get; set; }
    public  bool caneditarget { get; set; }
    public bool canreturn { get; set; }

    #region Calculations

    /// <summary>
    /// Null only when AdditionalCosts itself is null; otherwise the sum of each cost's NetAmount.
    /// </summary>
    public double? AdditionalCharges
    {
        get => AdditionalCosts?.Sum(x => x.NetAmount);
        set { }
    }
    public double? DiscountAmount
    {
        // A header-level discount on the line subtotal: with DiscountPercent 10 and line Amounts
        // 200 and 300 it gives 10 * 500 / 100 = 50, and a null percent counts as 0.
        get => ((DiscountPercent ?? 0) * StockDetails.Sum(x => x.Amount)) / 100;
        set { }
    }
    public string RouteDescription { get; set; } = "Description";
    public string DocumentReturnName { get; set; } = "Return";

    public double? ItemsDiscount
    {
        get => StockDetails.Sum(x => x.DiscountAmount);
        set { }
    }
    public double? TaxAmount
    {
        get => StockDetails.Sum(x => x.TaxAmount);
        set { }
    }
    public double? TotalAmount
    {
        get => StockDetails.Sum(x => x.Net);
        set { }
    }
    public double? TotalAmountForList { get; set; }
    public double? SubTotal
    {
        // The only total here that tolerates a null StockDetails, returning 0 in that case.
        get => StockDetails != null ? StockDetails.Sum(x => x.Amount) : 0;
        set { }
    }
    public double? FxTotalAmount
    {
        get => StockDetails.Sum(x => x.FxNet);
        set { }
    }

    #endregion Calculations

    #region Single Objects
    /// Extra Display Data
    public List<AssetsGrnDetail> StockDetails { get; set; } = new List<AssetsGrnDetail>();
    public string SourceParty
    {
        // Only SourceType true picks the source-location label; false, the default, and null both
        // show the supplier.
        get => SourceType == true?
                $"Source: {SourceLocationName}"  :
                $"Supplier: {SupplierName}";
        set { }
    }
    #endregion
   
    #region Collections
    /// Related Objects may get saved
    public virtual List<AdditionalCostView> AdditionalCosts { get; set; } = new List<AdditionalCostView>();
    public virtual ICollection<PaymentTermView> PaymentTerms { get; set; }
    #endregion

    #region Custom Methods

    public double? Rounding(double? var)
    {
        // A null input becomes 0 before rounding, so the result is never null; 2.34567 comes back
        // as 2.346.
        var = var.GetValueOrDefault();
        var = Math.Round((double)var, 3);
        return var;
    }

    public AssetsGrnHeader GetClone()
    {
        // A shallow copy: the clone shares the same StockDetails, AdditionalCosts and PaymentTerms
        // collections, so adding or editing lines through one shows in the other.
        return (AssetsGrnHeader)this.MemberwiseClone();
    }
    public double? GetProductQty(int productId)
    {
        // Every line for the product counts, whatever its unit: each Qty is converted to the base
        // unit using the line's package unit type and ratio before summing, and a product with no
        // lines yields 0.
        var query = StockDetails.Where(x => x.ProductId == productId);
        double? total = 0;
        foreach (var item in query)
        {
            total += InventoryUtilities.ConvertQtyFromChoosenUnitToBaseUnit(item.Qty, item.PackageUnitTypeId, item.PackageUnitRatio);
        }

        return total;
    }

    /// <summary>
    /// Retrieve a detail reference from the document detail
    /// </summary>
    public AssetsGrnDetail GetReferenceDetail(int productId, byte UOMId)
    {
        try
        {
            // The matching line, or else the first line for the product, is cloned, so the
            // OrderedQty write below leaves the stored line unchanged.
            var copied = StockDetails.FirstOrDefault(x => x.ProductId == productId && x.UnitOfMeasuresId == UOMId)?.GetClone() ?? StockDetails.First(x => x.ProductId == productId).GetClone();
            copied.OrderedQty = copied.Qty;
            return copied;
        }
        catch (Exception ex)
        {
            // Any failure in the lookup, including First finding no line for the product, surfaces
            // as an InventoryDetailException tied to the ProductCode field.
            throw new InventoryDetailException("The product not found in the referenced document", "ProductCode");
        }
    }
    #endregion
}


public class AssetRecentTransctionView
{
    public double Amount { get; set; }
    public string ReferenceNumber { get; set; } = string.Empty;
    public DateTime Date { get; set; }
    public string Location { get; set; } = string.Empty;
    public byte StatusId { get; set; }
}
public class AssetsGrnDetail : StockDetailParent
{
    public int? AssetChildId { get; set; }

    public double? AssetChildValue { get; set; }
    public AssetsGrnDetail GetClone()
    {
        // Shallow copy; the Products reference is shared with the original line.
        return (AssetsGrnDetail)this.MemberwiseClone();
    }
    public double? OldStockQuantity { get; set; }
    public string ReasonName { get; set; }

    public global::EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView Products { get; set; }
    public void ClearStockDetail()
    {
        // Resets the line to an empty product slot, with the package ratio and unit type set back
        // to 1 rather than 0; AssetChildId, AssetChildValue, OldStockQuantity and ReasonName keep
        // their values.
        Qty = 0;
        UnitCost = 0;
        TaxAmount = 0;
        DiscountAmount = 0;
        Amount = 0;
        FreeOfCost = 0;
        ProductName = null;
        Products = null;
        ProductCode = null;
        ProductCodeTypeId = 0;
        PackageUnitRatio = 1;
        PackageUnitTypeId = 1;
        HasProduct = false;
    }
}



public class DocumentStatus
{
    public byte Id { get; set; }
    public string StatusName { get; set; }
}
