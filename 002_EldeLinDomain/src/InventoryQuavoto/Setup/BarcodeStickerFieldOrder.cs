/*
 * Places one sticker field at position Ordinal within a sticker setting, linked by
 * BacodeStickerSettingId and BarcodeStickerFieldId.
 */
namespace EldeLin.Domain.InventoryQuavoto.Setup
{
    public class BarcodeStickerFieldOrder
    {
        public short Id { get; set; }
        public short BacodeStickerSettingId { get; set; }
        public byte BarcodeStickerFieldId { get; set; }
        public short Ordinal { get; set; }
        public virtual BarcodeStickerSetting BacodeStickerSetting { get; set; }
        public virtual BarcodeStickerField BarcodeStickerField { get; set; }
    }
}
