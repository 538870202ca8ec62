/*
 * One audit entry for a document action: who acted, when and with which transaction type, keyed to
 * its header by DocumentHeaderId; DocumentHeader's action methods create these rows.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto;

public class DocumentHeaderAudit
{
    public int Id { get; set; }
    public int DocumentHeaderId { get; set; }
    public byte TransactionTypeId { get; set; }
    public int UserId { get; set; }
    public DateTime Date { get; set; }

    public TransactionType? TransactionType { get; set; }
    public ApplicationUser User { get; set; }
}
