/*
 * Pairs an orientation letter with its rotation angle in degrees.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup
{
    public class Orientation
    {
        public string Rotation { get; set; } = string.Empty;
        public string Degree { get; set; } = string.Empty;
    }
}
