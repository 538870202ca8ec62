/*
 * Stock quantity and the average, landing and initial cost of one product for one company. Every
 * value is nullable, and there is no Id property.
 */
namespace EldeLin.Domain.InventoryQuavoto.Transactions
{
     public class ProductStock
     {
          public byte CompanyId { get; set; }
          public int ProductId { get; set; }
          public double? AvgCost { get; set; }
          public double? LandingCost { get; set; }
          public double? StockQty { get; set; }
          public double? InitialCost { get; set; }
     }
}
