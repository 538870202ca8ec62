namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing
{
    /// <summary>
    /// A unit a barcode label can be printed for: its name and code, packing, stock, barcodes and
    /// the retail price shown on the label.
    /// </summary>
    public class BarcodePrintUnits
    {
        public int Id { get; set; }
        public string UoMName { get; set; }
        public string UOMCode { get; set; }
        public decimal PackUnits { get; set; }
        public double Stock { get; set; }
        public List<BarcodeDto> ProductBarcodes { get; set; } = new List<BarcodeDto>();
        public RetailDto ProductRetail { get; set; }
    }
}
