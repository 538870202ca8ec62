/*
 * One audit row for a price list document: who (UserId) did which action (TransactionTypeId) and
 * when. The status methods of PricingEntryHeader create these rows.
 */
using System;
using EldeLin.Domain.Entities;
using EldeLin.Domain.AccountingQuavoto.Vouchers;
namespace EldeLin.Domain.InventoryQuavoto
{
     public class PricingEntryHeaderAudit
     {
          public int Id { get; set; }
          public int PricingEntryHeaderId { get; set; }
          public byte TransactionTypeId { get; set; }
          public int UserId { get; set; }
          public DateTime Date { get; set; }
          public TransactionType TransactionType { get; set; }
          public ApplicationUser User { get; set; }
     }
}
