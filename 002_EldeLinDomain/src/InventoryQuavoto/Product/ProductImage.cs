/*
 * One image path, at most 200 characters, for a product, with an image type and a featured flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class ProductImage
    {
        public int Id { get; set; }
        [Required]
        [MaxLength(200)]
        public string ImagePath { get; set; } = string.Empty;
        public bool IsFeatured { get; set; }
        public int ProductId { get; set; }
        public byte ImageTypeId { get; set; }
        public virtual ImagesType ImageType { get; set; }
        public virtual Product Product { get; set; }
    }
}
