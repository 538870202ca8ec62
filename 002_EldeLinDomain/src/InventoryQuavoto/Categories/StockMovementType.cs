/*
 * A named stock movement type with a required TypeName, plus the list of categories that use it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Categories
{
    public class StockMovementType
    {
        public int Id { get; set; }
        [Required]
        public string TypeName { get; set; }
        public ICollection<Category> CategoriesList { get; set; }
    }
}
