/*
 * A product unit's data for a barcode label: code, name, SKU, price, stock, unit codes and names,
 * and the number of labels to print, with the product's units as BarcodePrintUnits.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing
{
    public class BarcodeprintingDto
    {
        public string Barcode { get; set; }
        public decimal? Price { get; set; }
        public string ProductName { get; set; }
        public int ProductUnitId { get; set; }
        public string? Sku { get; set; }
        public double StockQuantity { get; set; }
        public string UOMCode { get; set; }
        public string UoMName { get; set; }
        public string BaseUnitCode { get; set; }
        public int labels { get; set; }
        /// <summary>
        /// Starts as an empty list, never null.
        /// </summary>
        public List<BarcodePrintUnits> ProductUnits { get; set; } = new List<BarcodePrintUnits>();
    }
}
