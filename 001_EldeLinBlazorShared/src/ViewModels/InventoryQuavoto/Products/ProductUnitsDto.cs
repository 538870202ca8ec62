/*
 * One unit of a product: its unit of measure, barcode, PackUnits and PackGrade, a price and a
 * retail price, and its barcodes and per-group retail prices.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductUnitsDto
    {
        public bool AllowChanging { get; set; }
        public string Barcode { get; set; }
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public int PackGrade { get; set; }
        public decimal PackUnits { get; set; }
        /// <summary>
        /// price is nullable while RetailPrice is not, so only price can mark a missing value;
        /// RetailPrice reads 0 when unset.
        /// </summary>
        public decimal? price { get; set; }
        public List<BarcodeDto> ProductBarcodes { get; set; }
        public int ProductId { get; set; }
        public List<RetailDto> ProductRetails { get; set; }
        public decimal RetailPrice { get; set; }
        public byte UnitOfMeasureId { get; set; }
        public string UoMName { get; set; }
    }
}
