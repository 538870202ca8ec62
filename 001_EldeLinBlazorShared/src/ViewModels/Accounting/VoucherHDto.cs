namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// A voucher header as the voucher lists read it: the header's fields and the voucher's total.
    /// </summary>
    public class VoucherHDto : VoucherHeader
    {
        public double Total { get; set; }
    }
}
