/*
 * Holds the optional product filter fields (supplier, category, ids, barcode, reference, name,
 * SKU); a null field means that field is not set.
 */
namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class ProductFilterColumns
    {
        public int? SupplierId { get; set; }
        public int? CategoryId { get; set; }
        public string? ProductBarcode { get; set; }
        public string? ProductReference { get; set; }
        public string? ProductName { get; set; }
        public string? ProductSku { get; set; }
        public int? ProductId { get; set; }
    }
}
