/*
 * A tag with a required name, plus the ProductTags rows that refer to it, through which products
 * carry the tag.
 */
using System.Collections.Generic;
using EldeLin.Domain.InventoryQuavoto.Product;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Masters
{
     public class Tag
     {
          public int Id { get; set; }
          [Required]
          public string TagName { get; set; }
          public virtual ICollection<ProductTag> ProductTags { get; set; }
    }
}
