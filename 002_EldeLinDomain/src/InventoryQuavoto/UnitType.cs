/*
 * A unit type with a required name and a required foreign name; UnitOfMeasure refers to it through
 * UnitTypeId.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class UnitType
    {

        public byte Id { get; set; }
        [Required]
        public string TypeName { get; set; }
        [Required]
        public string ForeignTypeName { get; set; }

    }
}
