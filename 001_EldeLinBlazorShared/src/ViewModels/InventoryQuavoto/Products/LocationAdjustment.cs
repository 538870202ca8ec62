/*
 * A quantity to adjust at one location, with the combined products that the adjustment involves.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class LocationAdjustment
    {
        public short LocationId { get; set; }
        public List<CombinedProduct> products { get; set; }
        public double Quantity { get; set; }
    }
}
