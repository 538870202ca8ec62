/*
 * A voucher in a pick list, where Checked marks the chosen ones. It carries totals with and
 * without tax, the amount paid directly and through linked bills, the balance, the foreign amount
 * and rate, the link flag, the document type, the status and the date.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CheckedVoucher
    {
        public decimal AmountPaid { get; set; }
        public decimal AmountPaidInLinkedBills { get; set; }
        public decimal Balance { get; set; }
        public bool Checked { get; set; }
        public byte DocumentTypeId { get; set; }
        public decimal FxAmount { get; set; }
        public int Id { get; set; }
        public bool IsLinked { get; set; }
        public decimal Rate { get; set; }
        public byte StatusId { get; set; }
        public string StatusName { get; set; }
        public decimal Tax { get; set; }
        public decimal TaxExcluded { get; set; }
        public decimal Total { get; set; }
        public DateTime VoucherDate { get; set; }
    }
}
