using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Application.Shared.Helpers
{
    /// <summary>
    /// Reads a transaction's document status id against the DocumentStatuses ids.
    /// </summary>
    public static class InventoryTransactionHelperShared
    {
        public static bool IsDeleted(byte documentStatusId) => documentStatusId == DocumentStatuses.DeletedId;

        public static bool IsPosted(byte documentStatusId) => DocumentStatuses.PostedStatusIds.Contains(documentStatusId);

        public static bool IsInTranset(byte documentStatusId) => documentStatusId == DocumentStatuses.InTransitId;
    }
}
