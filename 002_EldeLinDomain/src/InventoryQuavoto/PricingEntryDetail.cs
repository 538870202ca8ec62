/*
 * One line of a pricing entry, tied to PricingEntryHeader by HeaderId: product, unit of measure,
 * quantity, cost and price, with optional free quantity, tax, discount, net and previous price.
 */
namespace EldeLin.Domain.InventoryQuavoto;
public class PricingEntryDetail
{
    public int Id { get; set; }

    public int HeaderId { get; set; }

    public byte UnitOfMeasuresId { get; set; }

    public int ProductId { get; set; }

    public string ProductCode { get; set; }

    public double? FreeOfCost { get; set; }

    public double Qty { get; set; }

    public double UnitCost { get; set; }

    public double Price { get; set; }

    public double? TaxAmount { get; set; }

    public double? DiscountAmount { get; set; }

    public double? Net { get; set; }
    public double? PrevPrice { get; set; }

    public virtual PricingEntryHeader Header { get; set; }

    public Product.Product Products { get; set; }

    public virtual UnitOfMeasure UnitOfMeasures { get; set; }

    /// <summary>
    /// Nullable, unlike UnitOfMeasuresId, so a line can carry a unit of measure without a product
    /// unit.
    /// </summary>
    public int? ProductUnitId { get; set; }
    public Product.ProductUnit ProductUnit { get; set; }

}
