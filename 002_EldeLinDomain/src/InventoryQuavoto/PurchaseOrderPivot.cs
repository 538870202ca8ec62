/*
 * Ties a stock document to a document header for each product and carries the received quantity
 * and amount for that product. It has no Id property of its own.
 */
using EldeLin.Domain.InventoryQuavoto.Product;
namespace EldeLin.Domain.InventoryQuavoto
{
    public class PurchaseOrderPivot
    {
        public int StockHeaderId { get; set; }
        public int DocumentHeaderId { get; set; }
        public int ProductId { get; set; }
        public double ReceivedQty { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// Written as Product.Product because the namespace and the class share the name Product.
        /// </summary>
        public Product.Product Products { get; set; }
        public virtual DocumentHeader DocumentHeader { get; set; }
        public virtual StockHeader StockHeader { get; set; }
    }
}
