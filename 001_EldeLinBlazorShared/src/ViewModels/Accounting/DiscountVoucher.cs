namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class DiscountVoucher
    {
        public double Amount { get; set; }
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public decimal DiscountPercent { get; set; }
        public int Id { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public decimal Rate { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public string VoucherCode { get; set; }
        public string VoucherComments { get; set; }
        public DateTime VoucherDate { get; set; }
        public string VoucherDescription { get; set; }
        public List<VoucherDetail> VoucherDetails { get; set; } = new();
        public string VoucherReference { get; set; }

        /// <summary>
        /// The voucher's state as its status id reads (1 draft, 5 approved, 2 posted), so a status
        /// set on the page shows at once.
        /// </summary>
        public bool IsDraft => StatusId == 1;
        public bool IsPosted => StatusId == 2;
        public bool IsApproved => StatusId == 5 || IsPosted;

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public DiscountVoucher Clone()
        {
            var copy = (DiscountVoucher)MemberwiseClone();
            copy.VoucherDetails = VoucherDetails?.ToList();
            return copy;
        }
    }
}
