/*
 * One value of a product attribute, with a required name of up to 50 characters.
 * ProductAttributeId may be null, and HasProducts is a stored flag.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.ProductAttributes
{
    public class AttributeVariant
    {
        public short Id { get; set; }
        [Required]
        [MaxLength(50)]
        public string VariantName { get; set; }
        public byte? ProductAttributeId { get; set; }
        public bool HasProducts { get; set; }
        public virtual Attribute ProductAttribute { get; set; }
    }
}
