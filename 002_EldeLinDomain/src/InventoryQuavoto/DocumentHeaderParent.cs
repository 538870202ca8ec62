/*
 * Adds an optional retrieve date and an optional byte source type to TransactionHeader for
 * document headers.
 */
using EldeLin.Domain.AccountingQuavoto.Vouchers;

namespace EldeLin.Domain.InventoryQuavoto;

public class DocumentHeaderParent : TransactionHeader
{
    public DateTime? RetrieveDate { get; set; }

    public byte? SourceType { get; set; }

}
