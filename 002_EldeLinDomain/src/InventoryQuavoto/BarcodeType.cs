/*
 * Names a barcode type and its print type; the BarcodeSetup collection may be null.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class BarcodeType
{
    public byte Id { get; set; }
    public string? TypeName { get; set; }
    public string? BarcodePrintType { get; set; }

    public virtual ICollection<BarcodeSetup>? BarcodeSetup { get; set; }
}
