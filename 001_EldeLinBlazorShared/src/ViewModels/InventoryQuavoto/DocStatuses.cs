using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// Document status ids the transaction lists filter on, as the DocumentStatuses ids of the
    /// domain: a checked service is marked arrived, a received document posted.
    /// </summary>
    public enum DocStatuses : byte
    {
        Approved = DocumentStatuses.Approved,
        CheckedService = DocumentStatuses.Arrived,
        Posted = DocumentStatuses.Posted,
        Received = DocumentStatuses.Posted,
    }
}
