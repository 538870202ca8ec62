namespace EldeLin.Domain.POSQuavoto.ArchivedInvoices
{
    /// <summary>
    /// Archived point of sale invoice.
    /// </summary>
    public class ArchivedInvoiceHeader
    {
    }
}
