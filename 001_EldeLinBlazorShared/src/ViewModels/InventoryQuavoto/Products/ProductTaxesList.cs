namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>
    /// A product with its sales and purchase taxes, as the product taxes page lists it.
    /// </summary>
    public class ProductTaxesList
    {
        public int Id { get; set; }
        public int ProductMasterId { get; set; }
        public string ProductName { get; set; }
        public string SKU { get; set; }
        public string ProductImage { get; set; }
        public string Base64Image { get; set; }
        public byte? SalesTaxId { get; set; }
        public string SalesTaxName { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public string PurchaseTaxName { get; set; }
    }
}
