/*
 * A product's quantity at one location; the location and the quantity may both be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductStockDto
    {
        public short? locationId { get; set; }
        public string locationName { get; set; }
        public double? quantity { get; set; }
    }
}
