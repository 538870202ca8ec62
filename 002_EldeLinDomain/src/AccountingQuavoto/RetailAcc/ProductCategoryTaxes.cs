namespace EldeLin.Domain.AccountingQuavoto.RetailAcc
{
    /// <summary>
    /// Tax assigned to a product category.
    /// </summary>
    public class ProductCategoryTaxes
    {
    }
}
