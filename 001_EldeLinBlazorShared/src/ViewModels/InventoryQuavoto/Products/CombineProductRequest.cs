/*
 * A request to combine products into a bundle: the component products, the location adjustments,
 * and the master bundle product.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class CombineProductRequest
    {
        /// <summary>
        /// The component list and the master start as new empty objects, so callers can add to them
        /// at once; Locations starts null.
        /// </summary>
        public List<CombinedProduct> CombinedProducts { get; set; } = new List<CombinedProduct>();
        public List<LocationAdjustment> Locations { get; set; }
        public MainBundleProduct MasterProduct { get; set; } = new MainBundleProduct();
    }
}
