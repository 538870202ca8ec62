namespace EldeLin.Blazor.Shared.Settings
{
    /// <summary>
    /// Where a split or bundle request stands; the requests list filters on these values.
    /// </summary>
    public enum ProductOperationRequestStatuses
    {
        Pending = 0,
        Approved = 1,
        Canceled = 2,
    }

    /// <summary>
    /// Status ids the inventory status badge shows for an operation request.
    /// </summary>
    public enum InventoryOperationStatuses : byte
    {
        PendingApproval = 1,
        Approved = 2,
        Rejected = 21,
    }

    /// <summary>
    /// What a product operation request asks for: splitting a product or bundling products.
    /// </summary>
    public enum ProductOperationRequestTypes
    {
        Split = 1,
        Bundle = 2,
    }
}
