namespace EldeLin.Domain.AccountingQuavoto.Setup
{
    /// <summary>
    /// Tax assigned to a product master.
    /// </summary>
    public class ProductTaxes
    {
    }
}
