namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>
    /// One row of the product lists and product searches (api/Product/ListProducts): the product
    /// with its category, main supplier, price, cost, stock and tags.
    /// </summary>
    public class ProductListDto
    {
        public int Id { get; set; }
        public int ProductMasterId { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public string SKU { get; set; }
        public string Barcode { get; set; }
        public int CategoryId { get; set; }
        public string Category { get; set; }
        public int? SupplierId { get; set; }
        public string SupplierName { get; set; }
        public string ProductSupplierCode { get; set; }
        public int ProductTypeId { get; set; }
        public decimal? Retail { get; set; }
        public decimal? Cost { get; set; }
        public decimal Stock { get; set; }
        public bool Disabled { get; set; }
        public string ImagePath { get; set; }
        public string ImageBase64 { get; set; }
        public List<string> ProductTags { get; set; } = new List<string>();
        public string TagString { get; set; }
    }
}
