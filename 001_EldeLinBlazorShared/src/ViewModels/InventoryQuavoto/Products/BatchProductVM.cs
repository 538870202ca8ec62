/*
 * One product under a master in a batch edit, with its brand, category, base unit id and
 * reference, and three child lists: attribute variants, supplier references and units.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class BatchProductVM
    {
        public int BaseUnitId { get; set; }
        public int? BrandId { get; set; }
        public string BrandName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int Id { get; set; }
        public List<ProductVariantsDto> ProductAttributeVariants { get; set; }
        /// <summary>
        /// The id of the master this product belongs to.
        /// </summary>
        public int ProductMasterId { get; set; }
        public string ProductName { get; set; }
        public string ProductReference { get; set; }
        public List<SupplierReferenceDto> ProductSupplierReferences { get; set; }
        public List<BatchProductUnitVm> ProductUnits { get; set; }
    }
}
