/*
 * A reason for stock documents, kept per company and category. It has flags for whether the reason
 * affects quantity, cost and stock, plus an optional credit account and a flag allowing voucher
 * creation.
 */
using EldeLin.Domain.Entities;
using EldeLin.Domain.AccountingQuavoto.Setup;
namespace EldeLin.Domain.InventoryQuavoto
{
    public class ReasonType
    {
        public byte Id { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Qty and Cost default to false and Stock defaults to true, but all three are nullable and
        /// can still be set to null.
        /// </summary>
        public bool? Qty { get; set; } = false;
        public bool? Cost { get; set; } = false;
        public bool? Stock { get; set; } = true;
        public byte? AccountsShownId { get; set; }
        public int? CreditAccount { get; set; }
        public bool AllowVoucherCreation { get; set; }
        public bool IsSystemGenerated { get; set; }
        public byte CompanyId { get; set; }
        public byte ReasonTypeCategoryId { get; set; }
    }
}
