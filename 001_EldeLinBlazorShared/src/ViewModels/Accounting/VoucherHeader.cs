/*
 * Holds a voucher's header fields and its detail lines, on top of VoucherHeaderBase.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class VoucherHeader : VoucherHeaderBase
    {
        /// <summary>
        /// A shallow copy: the clone and the original share one VoucherDetails list, so adding a
        /// line to either shows in both.
        /// </summary>
        public VoucherHeader Clone() => (VoucherHeader)MemberwiseClone();
        public string CostCenterName { get; set; }
        public int? CostCentreId { get; set; }
        public byte CurrencyId { get; set; }
        public string DocumentName { get; set; }
        public byte DocumentTypeId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsDraft { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReversed { get; set; }
        public string StatusName { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherComments { get; set; }
        /// <summary>
        /// Set to the local date, with no time part, when the object is created.
        /// </summary>
        public DateTime VoucherDate { get; set; } = DateTime.Today;
        public string VoucherDescription { get; set; }
        public List<VoucherDetail> VoucherDetails { get; set; } = new();
        public string VoucherReference { get; set; }
    }
}
