using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction
{
    /// <summary>
    /// Document status ids, as the DocumentStatuses ids of the domain.
    /// </summary>
    public enum EnumDocumentStatus : byte
    {
        Closed = DocumentStatuses.Closed,
        Posted = DocumentStatuses.Posted,
        Deleted = DocumentStatuses.DeletedId,
        Voucher_Requested = 22
    }
}
