/*
 * A unit of measure with names, code, type and category, a ratio and a rounding precision, and
 * flags for whether products use it and whether it may be changed.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto
{
    public class UnitOfMeasure
    {
        public byte Id { get; set; }
        [Required]
        public string UnitName { get; set; }
        [Required]
        public string ForeignUnitName { get; set; }
        [Required]
        public string UnitCode { get; set; }
        public byte UnitTypeId { get; set; }
        public byte UnitCategoryId { get; set; }
        /// <summary>
        /// UnitRatio and UnitRoundingPrecision are decimals, like
        /// StockDetailParent.PackageUnitRatio, while line quantities are doubles.
        /// </summary>
        public decimal UnitRatio { get; set; }
        public decimal UnitRoundingPrecision { get; set; }
        public bool? HasProducts { get; set; }

        public bool AllowChanging { get; set; }

        public virtual UnitCategory UnitCategory { get; set; }
        public virtual UnitType UnitType { get; set; }
    }
}
