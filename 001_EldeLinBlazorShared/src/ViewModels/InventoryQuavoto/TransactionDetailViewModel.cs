/*
 * Models a generic asset document. AssetsDocumentHeaderView holds a list of
 * AssetsDocumentDetailView lines and derives its discount, tax and total figures from them on
 * every read, ignoring assignments to those properties. Lines refer to their product through a
 * nested AssetMasterView.
 */
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

public class AssetsDocumentHeaderView : TransactionHeaderParentView
{
    //\\ CRUD /\\
    public virtual List<AssetsDocumentDetailView> DocumentDetails { get; set; } = new List<AssetsDocumentDetailView>();
    public string CurrencyName { get; set; } = string.Empty;
    public byte? SourceType { get; set; }
    public byte? Frequency { get; set; }
    public bool? IsTaxIncluded { get; set; } = true;
    public DateTime? RetrieveDate { get; set; }


    //\\ Calculations /\\
    public double? DiscountAmount
    {
        // Same rule as the GRN header: DiscountPercent 5 on Amounts summing to 400 gives 20, and a
        // null percent gives 0.
        get => ((DiscountPercent ?? 0) * DocumentDetails.Sum(x => x.Amount)) / 100;
        set { }
    }
    public double? ItemsDiscount
    {
        get => DocumentDetails.Sum(x => x.DiscountAmount);
        set { }
    }
    public double? TaxAmount
    {
        get => DocumentDetails.Sum(x => x.TaxAmount);
        set { }
    }
    public double? SubTotal
    {
        // Unlike the GRN header's SubTotal, this has no null check on the detail list.
        get => DocumentDetails.Sum(x => x.Amount);
        set { }
    }
    public double? TotalAmount
    {
        get => DocumentDetails.Sum(x => x.Net);
        set { }
    }

    public double? FxTotalAmount
    {
        get => DocumentDetails.Sum(x => x.FxNet);
        set { }
    }
    public double? TotalAmountForList { get; set; }
    /// <summary>
    /// Recounted from the list on each read.
    /// </summary>
    public int? RowCount => DocumentDetails.Count();

    public string TargetLocationName { get; set; }
    public string SupplierName { get; set; }
    public string SourceParty
    {
        // Here SourceType is a byte: only 2 shows the source location, and any other value,
        // including null, shows the supplier.
        get => SourceType == 2 ?
                $"Source: {SourceLocationName}" :
                $"Supplier: {SupplierName}";
        set { }
    }

    public string DocumnetStatusName { get; set; }
}


public class AssetsDocumentDetailView : TransactionDetailParentView
{
    public int DocumentHeaderId { get; set; }

    public int? AssetChildId { get; set; }
    // Calculations
    public double? PrevStock { get; set; }
    /// <summary>
    /// PrevStock, PrevStockConverted and PrevPrice are not computed anywhere in these classes.
    /// </summary>
    public double? PrevStockConverted { get; set; }
    public double? PrevPrice { get; set; }

    // References
    public global::EldeLin.Blazor.Shared.ViewModels.Accounting.AssetMasterView Products { get; set; }
}
