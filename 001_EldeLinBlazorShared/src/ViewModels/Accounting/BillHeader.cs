namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BillHeader
    {
        public int? AmountPaid { get; set; }
        public BillHeader Clone() => (BillHeader)MemberwiseClone();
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
        public DateTime DueDate { get; set; }
        public int ExtendedDocumentTypeId { get; set; }
        public int ExternalDetailsCount { get; set; }
        public int Id { get; set; }
        public bool IsFullyPaid { get; set; }
        public bool IsPosted { get; set; }
        public bool IsReceived { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public string PaymentTemplateName { get; set; }
        public List<PaymentTermView> PaymentTerms { get; set; }
        public decimal Rate { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public bool TaxApplicable { get; set; }
        public bool TaxInclusive { get; set; }
        public double Total { get; set; }
        public string VoucherCode { get; set; }
        public List<VoucherCostCenterView> VoucherCostCenters { get; set; } = new();
        public DateTime VoucherDate { get; set; }
        public List<VoucherDetail> VoucherDetails { get; set; }
        public List<VoucherItem> VoucherItems { get; set; }
        public string VoucherReference { get; set; }
    }
}
