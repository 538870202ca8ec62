/*
 * A transfer document between a source and a destination location, with its lines. Status flags
 * are derived from DocumentStatusId through InventoryTransactionHelperShared on each read.
 * GetReferenceDetail hands out a copy of a line for a product, and GetProductQty totals a
 * product's quantity in base units across lines. TransferDetail holds a line's product, unit and
 * quantity, with shallow cloning and a reset that clears the product.
 */
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

public class TransferHeader
{
    public int Id { get; set; }
    public DateTime DocumentDate { get; set; } = DateTime.Now;
    public short SourceId { get; set; }
    public short DestinationId { get; set; }
    public string ReferenceNumber { get; set; } = string.Empty;
    public byte DocumentStatusId { get; set; }
    public byte DocumentTypeId { get; set; }
    public string? Remarks { get; set; }
    public byte CompanyId { get; set; }
    public string? DocumentRefNumber { get; set; }
    public List<TransferDetail> StockDetails { get; set; } = new();
    public int VoucherRefId { get; set; }
    public string VoucherRefCode { get; set; }=string.Empty;
    public byte VoucherStatusId { get; set; }
    public bool IsDeleted => InventoryTransactionHelperShared.IsDeleted(DocumentStatusId);
    public bool IsPosted => InventoryTransactionHelperShared.IsPosted(DocumentStatusId);
    public int? ReceivedTransferId { get; set; }
    public string? ReceivedTransferRef { get; set; }
        /// <summary>
        /// Prefers a line matching both product and unit, and falls back to the first line of the
        /// product in any unit. The line is cloned, so setting OrderedQty to its Qty leaves the
        /// header's lines untouched. Any exception, including no line for the product, is rethrown
        /// as InventoryDetailException on the ProductCode field.
        /// </summary>
        public TransferDetail GetReferenceDetail(int productId,int productUnitId)
    {
        try
        {
            TransferDetail detail= StockDetails.FirstOrDefault(x => x.ProductId == productId && x.ProductUnitId==productUnitId)?.GetClone()
                ?? StockDetails.First(x => x.ProductId == productId).GetClone();
            detail.OrderedQty = detail.Qty;
            return detail;
        }
        catch (Exception)
        {
            throw new InventoryDetailException("The product not found in the referenced document", "ProductCode");
        }
    }
    /// <summary>
    /// Converts each line with its own unit type and ratio before adding, so lines in different
    /// units sum in one unit. No matching lines gives 0, and a null conversion makes the whole
    /// total null.
    /// </summary>
    public double? GetProductQty(int productId)
    {
        var details = StockDetails.Where(x => x.ProductId == productId); 
        double? qty = 0; 
        foreach (var detail in details)
        {
            qty+=InventoryUtilities.ConvertQtyFromChoosenUnitToBaseUnit(detail.Qty, detail.PackageUnitTypeId, detail.PackageUnitRatio);
        }
        return qty;
    }
}
public class TransferDetail
{
    public Guid TempKey { get; set; } = Guid.NewGuid();
    public byte ProductCodeTypeId { get; set; }
    public bool ExactQty { get; set; }
    /// <summary>
    /// Always null.
    /// </summary>
    public string? CategoryName => null;
    public double LineNumber { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string ProductName { get; set; } = string.Empty;
    public int Id { get; set; }
    public int ProductId { get; set; }
    public double Qty { get; set; }
    public double OrderedQty { get; set; } 
    public byte UnitOfMeasuresId { get; set; } 
    public decimal PackageUnitRatio { get; set; }
    public int? ProductUnitId { get; set; }
    public ProductUnitPO? ProductUnit { get; set; } 
    public byte PackageUnitTypeId { get; set; }
    public double? StockQuantity { get; set; } 
    /// <summary>
    /// Unlike in StockDetailParent, the converted stock is not floored here.
    /// </summary>
    public double? StockQuantityConverted => InventoryUtilities.ConvertUnit(isFromBaseUnitToDestination: false, StockQuantity, PackageUnitTypeId, PackageUnitRatio);
    public short LocationId { get; set; }
    public ProductPO Products { get; set; }
    public bool HasProduct { get; set; }=true;
    public TransferDetail GetClone()
    {
        return (TransferDetail)this.MemberwiseClone();
    }

    /// <summary>
    /// Joins the field name and line number with an underscore; for example, "Qty" and 3 give
    /// "Qty_3". LineNumber is a double, so its text follows the current culture's number format.
    /// </summary>
    public string GetElementId(string feildName)
    {
        return  feildName+"_"+LineNumber.ToString(); 
    }

    /// <summary>
    /// Resets the unit to type 1 with ratio 1 and marks the line as having no product. ProductId,
    /// ProductUnitId, OrderedQty, LineNumber and TempKey keep their values.
    /// </summary>
    public void ClearStockDetail()
    {
        Qty = 0;
        ProductName = null!;
        Products = null!;
        ProductCode = null!;
        PackageUnitRatio = 1;
        PackageUnitTypeId = 1;
        HasProduct = false;
    }
}
