namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    public class BarcodeStickerSettingsV2
    {
        public decimal? BarcodeHeight { get; set; }
        public byte BarcodeType { get; set; }
        public decimal? BarcodeWidth { get; set; }
        public decimal? BusinessNameHeight { get; set; }
        public decimal? BusinessNameWidth { get; set; }
        public decimal? DateHeight { get; set; }
        public decimal? DateWidth { get; set; }
        public decimal? HeightOfSticker { get; set; }
        public int Id { get; set; }
        public decimal? LeftMargin { get; set; }
        public byte? PrinterDensity { get; set; }
        public decimal? ProductNameHeight { get; set; }
        public decimal? ProductNameWidth { get; set; }
        public decimal? ProductPriceHeight { get; set; }
        public decimal? ProductPriceWidth { get; set; }
        public decimal? RowsDistance { get; set; }
        public string ShowBarcodeText { get; set; }
        public string ShowBarcodeTextAbove { get; set; }
        public decimal? SkuHeight { get; set; }
        public decimal? SkuWidth { get; set; }
        public decimal? SupplierCodeHeight { get; set; }
        public decimal? SupplierCodeWidth { get; set; }
        public decimal? TopMargin { get; set; }
        public decimal? WidthOfSticker { get; set; }
    }
}
