/*
 * Pairs a barcode type code with the name shown to users.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup
{
    public class ZPLBarcodeType
    {
        public string TypeCode { get; set; } = string.Empty;
        public string TypeName { get; set; } = string.Empty;
    }
}
