/*
 * A service line on a stock document, holding the service, quantity, price, discount amount and
 * percentage, tax type, tax id, tax amount and percentage, total and description.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;
namespace EldeLin.Domain.InventoryQuavoto
{
     public class StockServiceDetail
     {
          public int Id { get; set; }
          public int StockHeaderId { get; set; }
          public int ServiceId { get; set; }
          public double Qty { get; set; }
          /// <summary>
          /// Discount and tax are each stored both as an amount and as a percentage. Nothing here
          /// derives one from the other, so whoever sets one must keep the other in step.
          /// </summary>
          public double DiscountAmount { get; set; }
          public double DiscountPercentage { get; set; }
          public double Price { get; set; }
          public double TotalAmount { get; set; }
          public byte? TaxType { get; set; }
          public byte? TaxId { get; set; }
          public double TaxAmount { get; set; }
          public double TaxPercentage { get; set; }
          public string Description { get; set; }
          public virtual Service Service { get; set; }
          public virtual StockHeader StockHeader { get; set; }
     }
}
