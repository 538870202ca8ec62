/*
 * A field that can appear on a barcode sticker, with a required name, an optional foreign name and
 * the order rows that place it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Domain.InventoryQuavoto.Setup
{
    public class BarcodeStickerField
    {
        public byte Id { get; set; }
        [Required]
        public string Fieldname { get; set; } = string.Empty;
        public string ForeignFieldName { get; set; }

        public virtual ICollection<BarcodeStickerFieldOrder> BarcodeStickerFieldOrders { get; set; }
    }
}
