/*
 * Holds one recently created product row: name, category, SKU, creator and creation time. Every
 * string starts empty rather than null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class LatestProductsView
    {
        public string ProductName { get; set; } = string.Empty;
        public string CategoryName { get; set; } = string.Empty;
        public DateTime CreatedDate { get; set; }
        public string SKU { get; set; } = string.Empty;
        public string CreatedBy { get; set; } = string.Empty;
    }
}
