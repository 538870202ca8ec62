namespace EldeLin.Domain.AccountingQuavoto.Vouchers
{
    /// <summary>
    /// Kind of action recorded in an audit row.
    /// </summary>
    public class TransactionType
    {
    }
}
