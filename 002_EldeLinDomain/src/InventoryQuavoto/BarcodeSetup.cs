/*
 * Defines a named barcode rule combining a pattern with a barcode type and an encoding, both
 * referenced by byte ids, plus an integer NextSequence.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class BarcodeSetup
{
    public int Id { get; set; }
    public byte BarcodeTypeId { get; set; }
    public byte BarcodeEncodingId { get; set; }
    public string RuleName { get; set; } = string.Empty;
    public string BarcodePattern { get; set; } = string.Empty;
    public int NextSequence { get; set; }

    public BarcodeEncoding? BarcodeEncoding { get; set; }
    public BarcodeType? BarcodeType { get; set; }
}
