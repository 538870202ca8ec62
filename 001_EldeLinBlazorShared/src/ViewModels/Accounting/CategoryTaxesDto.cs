namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A product category with its default taxes, pricing method and stock movement method.
    /// </summary>
    public class CategoryTaxesDto
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string CategoryName { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public byte? SalesTaxId { get; set; }
        public byte? PricingMethodId { get; set; }
        public byte? StockMovementTypeId { get; set; }
    }
}
