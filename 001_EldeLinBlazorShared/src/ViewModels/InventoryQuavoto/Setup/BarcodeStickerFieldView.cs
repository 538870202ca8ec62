namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    /// <summary>
    /// A field that can be printed on a barcode sticker.
    /// </summary>
    public class BarcodeStickerFieldView
    {
        public byte Id { get; set; }
        public string Fieldname { get; set; }
        public string ForeignFieldName { get; set; }
    }

    /// <summary>
    /// The place (Ordinal) of one field on a sticker setting.
    /// </summary>
    public class BarcodeStickerFieldsOrderView
    {
        public short Id { get; set; }
        public int BacodeStickerSettingId { get; set; }
        public byte BarcodeStickerFieldId { get; set; }
        public short Ordinal { get; set; }
        public string Fieldname { get; set; }
        public string ForeignFieldName { get; set; }
    }

    /// <summary>
    /// Two ordinals of a sticker setting whose fields change places.
    /// </summary>
    public class FieldOrderSwitchView
    {
        public int BacodeStickerSettingId { get; set; }
        public short Field1Ordinal { get; set; }
        public short Field2Ordinal { get; set; }
    }
}
