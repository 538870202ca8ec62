/*
 * A payment's id, status id and status name, and its voucher date.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Payment
    {
        public int Id { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
