/*
 * One audit row for a stock document, shaped like PricingEntryHeaderAudit: the user, transaction
 * type and time, keyed to StockHeaderId.
 */
using System;
using EldeLin.Domain.Entities;
using EldeLin.Domain.AccountingQuavoto.Vouchers;
namespace EldeLin.Domain.InventoryQuavoto
{
     public class StockHeaderAudit
     {
          public int Id { get; set; }
          public int StockHeaderId { get; set; }
          public byte TransactionTypeId { get; set; }
          public int UserId { get; set; }
          public DateTime Date { get; set; }
          public TransactionType TransactionType { get; set; }
          public ApplicationUser User { get; set; }
     }
}
