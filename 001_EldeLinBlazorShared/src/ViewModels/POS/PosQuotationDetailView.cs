namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosQuotationDetailView
    {
        public double Amount { get; set; }
        public int DiscountAmount { get; set; }
        public int Id { get; set; }
        public int PosQuotationHeaderid { get; set; }
        public double Price { get; set; }
        public int ProductBarcodeId { get; set; }
        public string ProductCode { get; set; }
        public string? ProductDescription { get; set; }
        public string? ProductDescription2 { get; set; }
        public int Quantity { get; set; }
        public double? Tax { get; set; }
        public byte? TaxId { get; set; }
        public int TaxPercentage { get; set; }
        public Guid TempKey { get; set; }
    }
}
