/*
 * Points to a product to merge by its id, its master's id and an optional SKU.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductToMerge
    {
        public int ProductId { get; set; }
        public int ProductMasterId { get; set; }
        public string? Sku { get; set; }
    }
}
