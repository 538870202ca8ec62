/*
 * The bundle product that a combine request creates: its titles, barcode, category, unit,
 * location, quantity, price and costs.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class MainBundleProduct
    {
        public double AutoCalculatedCost { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// Cost and AutoCalculatedCost are held separately, with CustomCost as a flag beside them;
        /// AdditionalCosts is kept apart from both.
        /// </summary>
        public double Cost { get; set; }
        public bool CustomCost { get; set; }
        public short? LocationId { get; set; }
        public double ProductQty { get; set; }
        public string ProductTitle { get; set; }
        public byte UnitOfMeasureId { get; set; }
        public byte UnitCategoryId { get; set; }
        public string ProductTitle2 { get; set; }
        public string Barcode { get; set; }
        public double Price { get; set; }
        public double AdditionalCosts { get; set; }
    }
}
