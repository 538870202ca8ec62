/*
 * Groups reason types; ReasonType.ReasonTypeCategoryId points here. Both the name and its foreign
 * name are required.
 */
using System.ComponentModel.DataAnnotations;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class ReasonTypeCategory
    {
        public byte Id { get; set; }
        [Required]
        public string ReasonTypeCategoryName { get; set; }
        [Required]
        public string ReasonTypeCategoryForeignName { get; set; }
    }
}
