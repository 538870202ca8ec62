namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>
    /// A tax applied to a product, with its rate.
    /// </summary>
    public class ProductTax
    {
        public decimal TaxPercentage { get; set; }
    }
}
