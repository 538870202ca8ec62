/*
 * Asks for a number of labels laid out with the given BarcodeFields.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing
{
    public class PrintRequestVM
    {
        public BarcodeFields BarcodeFields { get; set; }
        public int Labels { get; set; }
    }
}
