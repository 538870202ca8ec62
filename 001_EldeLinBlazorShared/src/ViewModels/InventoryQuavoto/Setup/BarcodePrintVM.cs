/*
 * Carries a barcode label print request (barcode, label count, weight, label type and printer), a
 * flag-and-message status, and a result that pairs a message and zpl text with its request.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;

public class BarcodePrintVM
{
    public string barcode { get; set; } = string.Empty;
    public double NumOflabels { get; set; }
    public double weight { get; set; } = 1;
    public byte BarcodeType { get; set; }
    /// <summary>
    /// Starts as the price label without scale; the enum value is cast to fit the byte field.
    /// </summary>
    public byte ScalePrint { get; set; } = (byte)EnumLabelType.PriceLabelWithoutScale;
    public LocationPrinterViewModel? Printer { get; set; }
}

public class BarcodePrintStatus
{
    public bool status { get; set; }
    public string StatusMessage { get; set; } = string.Empty;
}
public class PrintDetailsDto
{
    public string Message { get; set; } = string.Empty;
    public string zpl { get; set; } = string.Empty;
    public BarcodePrintVM details { get; set; } = new();
}
