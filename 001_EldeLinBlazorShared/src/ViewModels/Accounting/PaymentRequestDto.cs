/*
 * The fields for paying one voucher: the partner, the voucher header id, Amount and
 * AmountInMainCurr, the currency, the date, the paying account with its type, the payment type, a
 * bank flag and an external code.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PaymentRequestDto
    {
        public byte? AccountTypeId { get; set; }
        public double Amount { get; set; }
        public double AmountInMainCurr { get; set; }
        public byte CurrencyId { get; set; }
        public DateTime Date { get; set; }
        public string ExternalCode { get; set; }
        public bool? IsBank { get; set; }
        public int PartnerId { get; set; }
        public short? PaymentAccountId { get; set; }
        public byte? PaymentTypeId { get; set; }
        public int VoucherHeaderId { get; set; }
    }
}
