/*
 * An attribute variant of a product with its parent attribute; VariantByIDList nests more
 * ProductVariantsDto items, so one record can hold a tree of them.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductVariantsDto
    {
        public byte AttributeId { get; set; }
        public string AttributeName { get; set; }
        public short AttributesVariantId { get; set; }
        public int ParentAttributeId { get; set; }
        public string ParentAttributeName { get; set; }
        public List<ProductVariantsDto> VariantByIDList { get; set; }
        public int Id { get; set; }
    }
}
