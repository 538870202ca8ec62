/*
 * Pairs a density in dots per millimetre with its display label.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup
{
    public class PrinterDensity
    {
        public byte Density { get; set; }
        public string DensityName { get; set; } = string.Empty;
    }
}
