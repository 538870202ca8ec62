/*
 * An asset's purchase history: the first purchase's date and cost, the latest purchase's date,
 * cost, bill number and supplier, and the purchased quantity.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetPurchaseInformation
    {
        public decimal FirstPurchaseCost { get; set; }
        public DateTime FirstPurchaseDate { get; set; }
        public int LatestBillNumber { get; set; }
        public decimal LatestPurchaseCost { get; set; }
        public DateTime LatestPurchaseDate { get; set; }
        public string LatestSupplier { get; set; }
        public decimal PurchasedQuantity { get; set; }
    }
}
