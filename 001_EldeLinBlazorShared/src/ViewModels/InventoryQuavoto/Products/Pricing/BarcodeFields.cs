namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing
{
    /// <summary>
    /// The texts printed on one barcode sticker, each placed where the sticker settings put it.
    /// </summary>
    public class BarcodeFields
    {
        public string BusinessName { get; set; }
        public string Barcode { get; set; }
        public string ProductName { get; set; }
        public string SKU { get; set; }
        public string ProductPrice { get; set; }
        public string SupplierCode { get; set; }
        public string Date { get; set; }
    }
}
