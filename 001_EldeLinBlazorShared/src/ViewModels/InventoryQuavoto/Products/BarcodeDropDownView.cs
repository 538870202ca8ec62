namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>A product barcode as the barcode picker of the report filters lists it.</summary>
    public class BarcodeDropDownView
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
    }
}
