/*
 * A product master as edited in a batch: its brand, category and unit category, whether it has
 * variants, and the products under it as BatchProductVM rows.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class BatchProductMasterVM
    {
        public int? BrandId { get; set; }
        public string BrandName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public bool HasVariants { get; set; }
        public int Id { get; set; }
        public List<BatchProductVM> Products { get; set; }
        public string ProductTitle { get; set; }
        public byte UnitCategoryId { get; set; }
    }
}
