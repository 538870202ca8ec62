/*
 * One line of a ledger: the account, voucher number and header id, reference, date, document type,
 * partner, cost centre and line text. It carries debit and credit, the line's Balance, and an
 * AccumulatedBalance set beside it; nothing here computes either balance.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class LedgerItemVm
    {
        public int? AccountId { get; set; }
        public decimal AccumulatedBalance { get; set; }
        public string CodeAndName { get; set; }
        public string CostCentre { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public string DocumentType { get; set; }
        public int Id { get; set; }
        public string Partner { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDetailsDiscription { get; set; }
        public int VoucherHeaderId { get; set; }
        public string VoucherNumber { get; set; }
        public string VoucherReference { get; set; }
        public decimal Balance { get; set; }
    }
}
