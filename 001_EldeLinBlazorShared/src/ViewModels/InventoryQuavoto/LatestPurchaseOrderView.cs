/*
 * Holds one purchase order summary row. StatusId is kept as a raw byte with no mapping in this
 * class, and strings start empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class LatestPurchaseOrderView
    {
        public string ReferenceNumber { get; set; } = string.Empty;
        public string SupplierName { get; set; } = string.Empty;
        public double TotalAmount { get; set; }
        public DateTime Date { get; set; }
        public byte StatusId { get; set; }
    }
}
