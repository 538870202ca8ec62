namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankTransferHeaderView
    {
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public double Amount { get; set; }
        public BankTransferHeaderView Clone() => (BankTransferHeaderView)MemberwiseClone();
        public byte CurrencyId { get; set; }
        public string ExternalCode { get; set; }
        public int Id { get; set; }
        public bool IsBank { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReversed { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public int? ToAccountId { get; set; }
        public string ToAccountName { get; set; }
        public string ToIsBank { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherComments { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDescription { get; set; }
        public List<VoucherDetail> VoucherDetails { get; set; } = new();
    }
}
