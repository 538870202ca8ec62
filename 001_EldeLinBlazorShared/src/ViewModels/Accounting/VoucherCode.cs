/*
 * Pairs a voucher's id with its code.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class VoucherCode
    {
        public string Code { get; set; }
        public int Id { get; set; }
    }
}
