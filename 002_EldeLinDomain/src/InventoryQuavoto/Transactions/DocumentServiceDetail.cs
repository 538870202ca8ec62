/*
 * A service line on a document header, shaped like StockServiceDetail but keyed by
 * DocumentHeaderId and without a TaxType field.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;

namespace EldeLin.Domain.InventoryQuavoto.Transactions
{
     public class DocumentServiceDetail
     {
          public int Id { get; set; }
          public int DocumentHeaderId { get; set; }
          public int ServiceId { get; set; }
          public double Qty { get; set; }
          /// <summary>
          /// As in the stock version, discount and tax are each kept as both an amount and a
          /// percentage, with no derivation here.
          /// </summary>
          public double DiscountAmount { get; set; }
          public double DiscountPercentage { get; set; }
          public double Price { get; set; }
          public double TotalAmount { get; set; }
          public byte? TaxId { get; set; }
          public double TaxAmount { get; set; }
          public double TaxPercentage { get; set; }
          public string Description { get; set; }
          public virtual Service Service { get; set; }
          public virtual DocumentHeader DocumentHeader { get; set; }
     }
}
