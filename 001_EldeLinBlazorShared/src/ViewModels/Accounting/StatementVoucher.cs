/*
 * Holds one voucher line of a statement: its code, date, status and document type, debit, credit
 * and balance, and the foreign amount with its currency and decimal places.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class StatementVoucher
    {
        public decimal AccBalance { get; set; }
        public decimal Credit { get; set; }
        public string CurrencyName { get; set; }
        public decimal Debit { get; set; }
        /// <summary>
        /// Nullable, unlike the byte DecimalPlaces in Voucher.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        public int DocumentTypeId { get; set; }
        public decimal FxAmount { get; set; }
        public int Id { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public string VoucherCode { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
