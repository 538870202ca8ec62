/*
 * A product attribute with a required name and an optional display name, each at most 50
 * characters.
 */
using System.ComponentModel.DataAnnotations;


namespace EldeLin.Domain.InventoryQuavoto.ProductAttributes
{
    public class Attribute
    {
        public byte Id { get; set; }
        [Required]
        [MaxLength(50)]
        public string AttributeName { get; set; }
        [MaxLength(50)]
        public string DisplayName { get; set; }

    }
}
