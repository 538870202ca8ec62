namespace EldeLin.Domain.AccountingQuavoto.RetailAcc
{
    /// <summary>
    /// Accounts set up for a product category.
    /// </summary>
    public class ProductAccountSetup
    {
    }
}
