/*
 * Holds a product's SKU and name with an optional quantity that may be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class TopProductsView
    {
        public string SKU { get; set; } = string.Empty;
        public string ProductName { get; set; } = string.Empty;
        public double? Qty { get; set; }
    }
}
