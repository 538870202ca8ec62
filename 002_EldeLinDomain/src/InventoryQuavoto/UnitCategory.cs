/*
 * A unit category with a required name and a required foreign name; units and product masters
 * point to it by byte id.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class UnitCategory
    {
        public byte Id { get; set; }
        [Required]
        public string CategoryName { get; set; }
        [Required]
        public string ForeignCategoryName { get; set; }
    }
}
