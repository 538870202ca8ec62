/*
 * A stock document line that extends StockDetailParent with its product, unit, tax, free-of-cost
 * flag and location average cost.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;
using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Product;
namespace EldeLin.Domain.InventoryQuavoto
{
     public class StockDetail : StockDetailParent
     {
          public int? ProductUnitId { get; set; }
          public ProductUnit ProductUnit { get; set; }
          public virtual StockHeader StockHeader { get; set; }
          public Tax Tax { get; set; }
          public bool IsFoc { get; set; }
          public double? LocationAvgCost { get; set; }
          public int ProductId { get; set; }
          public Product.Product Products { get; set; }
          public virtual UnitOfMeasure UnitOfMeasures { get; set; }
          /// <summary>
          /// MemberwiseClone makes a shallow copy, so the clone shares the same ProductUnit,
          /// StockHeader, Tax, Products and UnitOfMeasures objects as the original.
          /// </summary>
          public StockDetail GetClone()
          {
               return (StockDetail)MemberwiseClone();
          }
     }
}
