/*
 * One barcode of a product unit: the code, its type id and print type, descriptions in two
 * languages, an optional expiry date, and whether the system generated it.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class BarcodeDto
    {
        public string Barcode { get; set; }
        public string BarcodePrintType { get; set; }
        public byte BarcodeTypeId { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string ForeignDescription { get; set; }
        public int Id { get; set; }
        public bool IsSystemGenerated { get; set; }
        /// <summary>
        /// ProductUnitId ties the barcode to a single unit, and UnitName repeats that unit's name
        /// for display.
        /// </summary>
        public int ProductUnitId { get; set; }
        public string ShortDescription { get; set; }
        public string UnitName { get; set; }
    }
}
