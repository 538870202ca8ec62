/*
 * One line of a product operation request: the product, its SKU, barcode, names, category and
 * unit, with the quantity and its cost, approximate cost and price.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductOperationRequestDetailVM
    {
        public string Barcode { get; set; }
        /// <summary>
        /// Cost and ApproxCost are separate plain doubles, so an unset value reads 0 in either.
        /// </summary>
        public double Cost { get; set; }
        public int Id { get; set; }
        public int ProductId { get; set; }
        public string Sku { get; set; }
        public string ProductName2 { get; set; }
        public string CategoryName { get; set; }
        public double Quantity { get; set; }
        public double ApproxCost { get; set; }
        public double Price { get; set; }
        public string ProductName { get; set; }
        public string UnitName { get; set; }
        public byte UnitOfMeasureId { get; set; }
    }
}
