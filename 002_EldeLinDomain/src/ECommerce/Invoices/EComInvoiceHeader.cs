namespace EldeLin.Domain.ECommerce.Invoices
{
    /// <summary>
    /// E-commerce invoice.
    /// </summary>
    public class EComInvoiceHeader
    {
    }
}
