namespace EldeLin.Domain.AccountingQuavoto.Vouchers
{
    /// <summary>
    /// Read-only view of the accounting voucher linked to a document.
    /// </summary>
    public class VoucherHeaderView
    {
    }
}
