/*
 * Holds one variant's short Id, price and barcode with its attribute list. Editing is enabled by
 * default and the list starts empty.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ProductVariant
    {
        public short Id { get; set; }
        public decimal Price { get; set; }
        public bool EnableEditing { get; set; } = true;
        public string Barcode { get; set; } = string.Empty;
        public List<ProductVariantsDto> Attributes { get; set; } = new();
    }
}
