/*
 * A barcode for one product unit, with short and foreign descriptions, an optional expiry date,
 * and flags for system-generated, disabled and weight printing.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Product
{
    public class ProductBarcode
    {
        public int Id { get; set; }
        public int ProductUnitId { get; set; }
        /// <summary>
        /// The barcode and both descriptions start empty, which Required rejects by default, so
        /// each must be filled before validation passes.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string Barcode { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to barcode type 1 when the caller sets none.
        /// </summary>
        public byte BarcodeTypeId { get; set; } = 1;
        [Required]
        [MaxLength(150)]
        public string ShortDescription { get; set; } = string.Empty;
        [Required]
        [MaxLength(150)]
        public string ForeignDescription { get; set; } = string.Empty;
        public bool IsSystemGenerated { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool PrintWeight { get; set; }
        public virtual ProductUnit ProductUnit { get; set; }
        public virtual BarcodeType BarcodeType { get; set; }
    }
}
