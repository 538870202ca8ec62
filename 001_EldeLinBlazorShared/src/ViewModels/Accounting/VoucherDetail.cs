/*
 * Holds one journal line of a voucher, carrying its account, partner, cost centre, currency and
 * rate, and its amounts, and names the kind of partner the line's account belongs to.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class VoucherDetail
    {
        public string Account { get; set; }
        public DateTime Date { get; set; }
        public string AccountCode { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; }
        public byte? AccountTypeId { get; set; }
        public decimal Amount { get; set; }
        public decimal? AmountPaid { get; set; }
        /// <summary>
        /// A shallow copy, but every member is a value type or a string, so editing the copy never
        /// changes the original.
        /// </summary>
        public VoucherDetail Copy() => (VoucherDetail)MemberwiseClone();
        public string CostCenterName { get; set; }
        public int? CostCentreId { get; set; }
        public decimal Credit { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public decimal Debit { get; set; }
        public int DecimalPlaces { get; set; }
        public string Description { get; set; }
        public string FuncAccountName { get; set; }
        public short? FundAccountId { get; set; }
        public string FxAccountName { get; set; }
        public decimal FxAmount { get; set; }
        public int Id { get; set; }
        public bool IsBank { get; set; }
        /// <summary>
        /// GetLinkedPartnerTypeId gives the kind of partner this id should belong to.
        /// </summary>
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public decimal? Rate { get; set; }
        public Guid TempKey { get; set; }
        public bool IsDebit { get; set; }

        /// <summary>
        /// The kind of partner the line's account belongs to: customers for trade receivables,
        /// suppliers for supplier accounts; none for other accounts.
        /// </summary>
        public byte? GetLinkedPartnerTypeId()
        {
            // Trade maps to Customer and Advances maps to Supplier. Any other account type, or a
            // null AccountTypeId, falls to the default arm and gives null.
            return AccountTypeId switch
            {
                (byte)AccountType.Trade => (byte)Pages.PartnerTypes.Customer,
                (byte)AccountType.Advances => (byte)Pages.PartnerTypes.Supplier,
                _ => null
            };
        }
    }
}
