/*
 * The fields for paying several bills in one go: the paying account and its type, the amount in
 * the voucher currency and in the main currency, the rate, currency details, cost centre, partner,
 * payment type and texts.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BatchPaymentRequestDto
    {
        public short? AccountId { get; set; }
        public byte? AccountTypeId { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountInMainCurr { get; set; }
        /// <summary>
        /// Holds bill ids and starts as an empty list, so a request that covers no bills sends an
        /// empty list rather than null.
        /// </summary>
        public List<int> Bills { get; set; } = new();
        public int? CostCenterId { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public string Decription { get; set; }
        public string ExternalCode { get; set; }
        public bool? IsBank { get; set; }
        public int? PartnerId { get; set; }
        public byte? PaymentTypeId { get; set; }
        public decimal Rate { get; set; }
    }
}
