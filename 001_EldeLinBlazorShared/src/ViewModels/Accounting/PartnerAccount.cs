/*
 * The three ledger accounts a partner uses, for allowed discount, payables and receivables, each
 * given by id, code and name. The discount account id is a required int, while the payable and
 * receivable ids may be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PartnerAccount
    {
        public string AllowedDiscountAccountCode { get; set; }
        public int AllowedDiscountAccountId { get; set; }
        public string AllowedDiscountAccountName { get; set; }
        public string PayableAccountCode { get; set; }
        public int? PayableAccountId { get; set; }
        public string PayableAccountName { get; set; }
        public string RecievableAccountCode { get; set; }
        public int? RecievableAccountId { get; set; }
        public string RecievableAccountName { get; set; }
    }
}
