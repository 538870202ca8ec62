namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class MergeWithVariantsVM
    {
        public int ProductMasterId { get; set; }
        public List<ProductForSearch> ProductsToMerge { get; set; } = new();
        public List<ProductVariantsDto> VariantsMasters { get; set; } = new();
        public List<int> VariantsToUpdateMaster { get; set; } = new();
    }
}
