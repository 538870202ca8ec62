namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing
{
    public class PrintRequestVM
    {
        public string BarcodeFields { get; set; }
        public string Labels { get; set; }
    }
}
