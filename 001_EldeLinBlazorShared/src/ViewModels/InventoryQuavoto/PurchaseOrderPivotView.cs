namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    /// <summary>
    /// A goods receipt line made against a purchase order: the receipt's reference, the product,
    /// and the quantity and amount received.
    /// </summary>
    public class PurchaseOrderPivotView
    {
        public string GrnRefNo { get; set; }
        public string ProductName { get; set; }
        public double ReceivedQty { get; set; }
        public double Amount { get; set; }
    }
}
