/*
 * A merge of products into one main product, with the units edited or added and the supplier
 * references added; every list and the main product start new and empty, never null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class MergeProductViewModel
    {
        public List<ProductUnitPO> EditedUnits { get; set; } = new();
        public ProductToMerge MainProduct { get; set; } = new();
        public List<ProductToMerge> MergeProducts { get; set; } = new();
        public List<ProductSearchSupplierReferenceDto> NewReferences { get; set; } = new();
        public List<ProductUnitPO> NewUnits { get; set; } = new();
        public byte UnitCategoryId { get; set; }
    }
}
