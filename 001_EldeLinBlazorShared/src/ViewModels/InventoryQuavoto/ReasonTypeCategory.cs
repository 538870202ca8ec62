/*
 * Data model for a reason-type category: a byte id, a required name and an optional second name,
 * each limited to 64 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class ReasonTypeCategory
    {
        public byte Id { get; set; }

        [Required]
        [StringLength(64)]
        public string ReasonTypeCategoryName { get; set; }

        [StringLength(64)]
        public string ReasonTypeCategoryForeignName { get; set; }
    }
}
