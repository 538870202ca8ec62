namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>
    /// A product master's taxes in one company.
    /// </summary>
    public class ProductTaxesVM
    {
        public byte? CompanyId { get; set; }
        public ProductTax SalesTax { get; set; }
    }
}
