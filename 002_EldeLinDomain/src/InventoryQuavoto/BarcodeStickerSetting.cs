using EldeLin.Domain.InventoryQuavoto.Setup;

namespace EldeLin.Domain.InventoryQuavoto;

/// <summary>
/// Sticker layout per company and location; every size is in metres, per the unit notes below.
/// </summary>
public  class BarcodeStickerSetting
{
    public short Id { get; set; }
    public byte? CompanyId { get; set; }
    public short? LocationId { get; set; }
    public bool? IncludeTax { get; set; }
    public byte? PrinterDensity { get; set; }
    /// <summary>
    /// A value of 0.05 means a sticker 5 cm high.
    /// </summary>
    public decimal? HeightOfSticker { get; set; } // In Meter

    public decimal? WidthOfSticker { get; set; } // In Meter
    public decimal? TopMargin { get; set; }   // In Meter
    public decimal? LeftMargin { get; set; }  // In Meter
    public decimal? RowsDistance { get; set; }  // In Meter
    public string? BarcodeType { get; set; }  // bar code
    public string? BarcodeOrientation { get; set; }  // bar code
    public decimal? BarcodeHeight { get; set; }   // In Meter
    public decimal? BarcodeWidth { get; set; }   // In Meter
    /// <summary>
    /// Stored as text, not bool, so it needs string matching when read.
    /// </summary>
    public string? ShowBarcodeText { get; set; }
    public string? ShowBarcodeTextAbove { get; set; }
    public decimal? BusinessNameHeight { get; set; }   // In Meter
    public decimal? BusinessNameWidth { get; set; }   // In Meter
    public decimal? ProductNameHeight { get; set; }   // In Meter
    public decimal? ProductNameWidth { get; set; }   // In Meter
    public decimal? SkuHeight { get; set; }   // In Meter
    public decimal? SkuWidth { get; set; }   // In Meter
    public decimal? SupplierCodeHeight { get; set; }   // In Meter
    public decimal? SupplierCodeWidth { get; set; }   // In Meter
    public decimal? ProductPriceHeight { get; set; }   // In Meter
    public decimal? ProductPriceWidth { get; set; }   // In Meter
    public decimal? DateHeight { get; set; }  // In Meter
    public decimal? DateWidth { get; set; }     // In Meter

    /// <summary>
    /// Field order is held in a separate collection, which is null until loaded.
    /// </summary>
    public virtual ICollection<BarcodeStickerFieldOrder>? BarcodeStickerFieldOrders { get; set; }
}
