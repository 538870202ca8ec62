namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class VariantToMerge
    {
        public ProductForSearch? MainProduct { get; set; }
        public List<ProductForSearch> ProductsToMerge { get; set; } = new();
        public string VariantsCombination { get; set; }
    }
}
