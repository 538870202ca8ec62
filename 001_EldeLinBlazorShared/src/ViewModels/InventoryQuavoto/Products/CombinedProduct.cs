/*
 * One component of a bundle: the product and unit used, its name, SKU and image, the quantities
 * needed and available, its costs, and the location it is taken from. Clone gives an editing copy
 * to fall back on.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class CombinedProduct
    {
        public double AvailableStock { get; set; }
        public double BaseCost { get; set; }
        public string BaseUnit { get; set; }
        public int CombinedProductId { get; set; }
        public int CombinedProductMaster { get; set; }
        public string CombinedProductName { get; set; }
        public string CombinedProductSku { get; set; }
        public double Cost { get; set; }
        public bool Disabled { get; set; }
        public int Id { get; set; }
        public string ImageBase64 { get; set; }
        public short? LocationId { get; set; }
        public string LocationName { get; set; }
        public int MainProductId { get; set; }
        public double NeededStock { get; set; }
        public double PackUnits { get; set; }
        public int ProductUnitId { get; set; }
        public List<ProductUnitPO> ProductUnits { get; set; }
        public double Quantity { get; set; }
        public double QuantityInBaseUnit { get; set; }
        public double StockInBaseUnit { get; set; }
        public byte UnitCategoryId { get; set; }
        public double UnitCost { get; set; }
        public string UnitName { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public CombinedProduct Clone()
        {
            // MemberwiseClone copies every property value, so strings and other references are
            // shared with the original.
            var copy = (CombinedProduct)MemberwiseClone();
            // Only the list is new; the ProductUnitPO items in it are the same objects, so a
            // change made to one unit shows in both copies. A null list stays null.
            copy.ProductUnits = ProductUnits?.ToList();
            return copy;
        }
    }
}
