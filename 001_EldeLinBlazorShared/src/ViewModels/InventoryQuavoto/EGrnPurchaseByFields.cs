namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// The goods-received line field an edit started from, so a recalculation knows which value
    /// the user typed.
    /// </summary>
    public enum EGrnPurchaseByFields
    {
        Quantity,
        FreeOfCost
    }
}
