/*
 * A purchase bill voucher with its partner, currency and rate, dates, tax and discount settings,
 * status flags, and its item lines, journal lines, payment terms and cost centre split. It builds
 * on VoucherHeaderBase for the common voucher fields. Clone gives a working copy, and
 * ReverseDetails turns the journal lines round in place for a return.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BillHeader : VoucherHeaderBase
    {
        public double? AmountPaid { get; set; }
        /// <summary>
        /// The copy is shallow: it shares all four lists with the original. ReverseDetails assigns
        /// a new list rather than editing the old one, so calling it on a clone leaves the
        /// original's lines untouched.
        /// </summary>
        public BillHeader Clone() => (BillHeader)MemberwiseClone();

        /// <summary>
        /// Turns the journal lines round for a return: each line becomes a new line with its debit
        /// and credit swapped and its foreign amount negated; the lines of the voucher it was
        /// copied from are left as they were.
        /// </summary>
        public void ReverseDetails()
        {
            // With a null VoucherDetails the ?. chain yields null and the property stays null; an
            // empty list gives a new empty list.
            VoucherDetails = VoucherDetails?.Select(detail =>
            {
                var reversed = detail.Copy();
                // The id is cleared so the reversed line does not carry the source line's id.
                reversed.Id = 0;
                (reversed.Debit, reversed.Credit) = (detail.Credit, detail.Debit);
                // For example, an FxAmount of 50 becomes -50, and -50 becomes 50.
                reversed.FxAmount = -detail.FxAmount;
                reversed.IsDebit = !detail.IsDebit;
                return reversed;
            }).ToList();
        }
        public bool CostCenterByLine { get; set; }
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public bool DiscountByLine { get; set; }
        public int DiscountPercent { get; set; }
        public int? DocumentBranchId { get; set; }
        public int DocumentTypeId { get; set; }
        /// <summary>
        /// DueDate has no initializer, so it holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime DueDate { get; set; }
        public int ExtendedDocumentTypeId { get; set; }
        public int ExternalDetailsCount { get; set; }
        public bool IsFullyPaid { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReceived { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public string PaymentTemplateName { get; set; }
        public List<PaymentTermView> PaymentTerms { get; set; } = new();
        public decimal Rate { get; set; }
        public string StatusName { get; set; }
        public bool TaxApplicable { get; set; }
        public bool TaxInclusive { get; set; }
        public decimal Total { get; set; }
        public string VoucherCode { get; set; }
        public List<VoucherCostCenter> VoucherCostCenters { get; set; } = new();
        /// <summary>
        /// Takes today's date at local midnight at the moment the bill is constructed.
        /// </summary>
        public DateTime VoucherDate { get; set; } = DateTime.Today;
        public List<VoucherDetail> VoucherDetails { get; set; } = new();
        public List<VoucherItem> VoucherItems { get; set; } = new();
        public string VoucherReference { get; set; }
    }
}
