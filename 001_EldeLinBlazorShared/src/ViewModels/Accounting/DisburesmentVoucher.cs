/*
 * A disbursement voucher: an amount drawn on an account, which may be a bank, with its partner,
 * currency, cost centre, texts, journal lines and item lines. Its state is kept in separate flags
 * for draft, approved, paid, posted, reversed and deleted. The common voucher fields come from
 * VoucherHeaderBase.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class DisburesmentVoucher : VoucherHeaderBase
    {
        public short? AccountId { get; set; }
        public string AccountName { get; set; }
        public double Amount { get; set; }
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public byte DocumentTypeId { get; set; }
        public bool IsApproved { get; set; }
        public bool IsBank { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsDraft { get; set; }
        public bool IsPaid { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReversed { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public string StatusName { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherComments { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDescription { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both are null on a new instance until something sets
        /// them.
        /// </summary>
        public List<VoucherDetail> VoucherDetails { get; set; }
        public List<PartnerItem> VoucherItems { get; set; }
        public string VoucherReference { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public DisburesmentVoucher Clone()
        {
            // MemberwiseClone alone would leave both vouchers holding the same two list objects.
            var copy = (DisburesmentVoucher)MemberwiseClone();
            // The new lists hold the same VoucherDetail and PartnerItem objects, so editing a
            // line's fields still reaches the original. A null list stays null here instead of
            // becoming empty.
            copy.VoucherDetails = VoucherDetails?.ToList();
            copy.VoucherItems = VoucherItems?.ToList();
            return copy;
        }
    }
}
