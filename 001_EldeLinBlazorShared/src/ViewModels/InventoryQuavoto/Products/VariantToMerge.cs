/*
 * Names a main product, the products to merge into it, and a variant combination as short ids;
 * both lists start empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class VariantToMerge
    {
        public int MainProduct { get; set; }
        public List<ProductForSearch> ProductsToMerge { get; set; } = new();
        public List<short> VariantsCombination { get; set; } = new();
    }
}
