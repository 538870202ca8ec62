using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// Document status ids as the stock documents name them, as the DocumentStatuses ids of the
    /// domain: a saved document is a draft, a complete one is posted, a manually closed one closed.
    /// </summary>
    public enum DocumentStatusEnum : byte
    {
        Saved = DocumentStatuses.DraftId,
        Approved = DocumentStatuses.Approved,
        ManualClose = DocumentStatuses.Closed,
        Complete = DocumentStatuses.Posted,
    }
}
