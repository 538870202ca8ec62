/*
 * Names a barcode encoding method; the constructor makes BarcodeSetup an empty set, so a new
 * instance can take rules at once.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class BarcodeEncoding
{
    public BarcodeEncoding()
    {
        BarcodeSetup = new HashSet<BarcodeSetup>();
    }

    public byte Id { get; set; }
    public string? EncodingMethod { get; set; }

    public virtual ICollection<BarcodeSetup> BarcodeSetup { get; set; }
}
