/*
 * One bank voucher line: the voucher's header id, its codes, the partner, debit, credit and
 * balance, the date, and whether the line is cleared.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankVoucherView
    {
        public int VoucherHeaderId { get; set; }
        public string VoucherCode { get; set; }
        public string ExternalCode { get; set; }
        public string PartnerName { get; set; }
        public decimal Balance { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public bool IsCleared { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
