namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankVoucherView
    {
        public decimal Balance { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public bool IsCleared { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
