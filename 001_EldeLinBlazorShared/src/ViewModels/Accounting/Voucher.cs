/*
 * Holds one voucher as a list row: its code, date, reference, partner, cost centre and status, and
 * its money figures, from the totals before discount and tax through to the amount paid and what
 * remains. Tax, Total and TotalDiscount are doubles while the other amounts are decimals, so
 * arithmetic mixing them needs explicit conversions. Profit, ProfitRatio and Cost come with the
 * row as received; nothing here computes them.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Voucher
    {
        public decimal AmountPaid { get; set; }
        public decimal Balance { get; set; }
        public decimal Cost { get; set; }
        public string CostCentreName { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// A byte here, while StatementVoucher holds a nullable int.
        /// </summary>
        public byte DecimalPlaces { get; set; }
        public decimal FxAmount { get; set; }
        public int Id { get; set; }
        public string PartnerName { get; set; }
        public decimal Profit { get; set; }
        public decimal ProfitRatio { get; set; }
        public decimal Remaining { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
        public double Tax { get; set; }
        public decimal TaxExcluded { get; set; }
        public double Total { get; set; }
        public decimal TotalBeforeDiscountAndTax { get; set; }
        public decimal TotalBeforeTax { get; set; }
        public double TotalDiscount { get; set; }
        public string VoucherCode { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherReference { get; set; }
    }
}
