/*
 * A transfer voucher that moves an amount from one account to another, either of which may be a
 * bank. It carries the currency, voucher and external codes, date, texts, posting and reversal
 * state and journal lines. The common voucher fields come from VoucherHeaderBase.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankTransferHeaderView : VoucherHeaderBase
    {
        public short? AccountId { get; set; }
        public string AccountName { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares its VoucherDetails list with the
        /// original; adding or removing a line on one shows in the other.
        /// </summary>
        public BankTransferHeaderView Clone() => (BankTransferHeaderView)MemberwiseClone();
        public byte CurrencyId { get; set; }
        public string ExternalCode { get; set; }
        public bool IsBank { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReversed { get; set; }
        public string StatusName { get; set; }
        public short? ToAccountId { get; set; }
        public string ToAccountName { get; set; }
        public bool ToIsBank { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherComments { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDescription { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<VoucherDetail> VoucherDetails { get; set; } = new();
    }
}
