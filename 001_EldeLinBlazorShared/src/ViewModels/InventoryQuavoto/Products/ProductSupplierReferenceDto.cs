/*
 * A product's reference code at one supplier, with the product's and supplier's names and an
 * IsMain flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductSupplierReferenceDto
    {
        public int Id { get; set; }
        public bool IsMain { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductReference { get; set; }
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
    }
}
