namespace EldeLin.Domain.POSQuavoto.Invoices
{
    /// <summary>
    /// Point of sale invoice.
    /// </summary>
    public class InvoiceHeader
    {
    }
}
