namespace EldeLin.Domain.AccountingQuavoto.Vouchers
{
    /// <summary>
    /// Service sold or bought on a document line.
    /// </summary>
    public class Service
    {
    }
}
