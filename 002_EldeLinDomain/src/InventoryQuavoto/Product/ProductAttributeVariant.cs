/*
 * Joins a product to one attribute variant. ProductId is nullable, so a row can name a variant
 * with no product, and the short AttributesVariantId matches AttributeVariant.Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using EldeLin.Domain.InventoryQuavoto.ProductAttributes;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class ProductAttributeVariant
    {
        public int Id { get; set; }
        public int? ProductId { get; set; }
        public short AttributesVariantId { get; set; }

        public virtual AttributeVariant AttributesVariant { get; set; }
        public virtual Product Product { get; set; }
    }
}
