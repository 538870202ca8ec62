/*
 * Defines a document line. DocumentDetail ties a product and an optional product unit to its
 * header, and inherits from DocumentDetailParent, which adds the previous stock and price on top
 * of TransactionDetailParent.
 */
using EldeLin.Domain.InventoryQuavoto.Product;

namespace EldeLin.Domain.InventoryQuavoto;

public class DocumentDetail : DocumentDetailParent
{ 
    public int DocumentHeaderId { get; set; }
    public int ProductId { get; set; }
    public int? ProductUnitId { get; set; }

    public Product.Product Products { get; set; } = null!;
    public ProductUnit ProductUnit { get; set; }  = null!;
    public DocumentHeader DocumentHeader { get; set; }  = null!;
    public virtual UnitOfMeasure UnitOfMeasures { get; set; } = null!;
}

public class DocumentDetailParent : TransactionDetailParent
{
    public double? PrevStock { get; set; }
    public double? PrevPrice { get; set; }
}
