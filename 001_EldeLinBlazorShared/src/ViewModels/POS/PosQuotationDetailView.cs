namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A line of a point-of-sale quotation: the product, quantity, price, discount and tax.
    /// </summary>
    public class PosQuotationDetailView
    {
        public double Amount { get; set; }
        public double DiscountAmount { get; set; }
        public int Id { get; set; }
        public int PosQuotationHeaderid { get; set; }
        public double Price { get; set; }
        public int ProductBarcodeId { get; set; }
        public string ProductCode { get; set; }
        public string? ProductDescription { get; set; }
        public string? ProductDescription2 { get; set; }
        public double Quantity { get; set; }
        public double Tax { get; set; }
        public byte? TaxId { get; set; }
        public double? TaxPercentage { get; set; }
        /// <summary>Row key of the grid, so lines not yet saved (Id 0) stay apart.</summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();
        /// <summary>Whether the line is already in the quotation's lines.</summary>
        public bool IsAdded { get; set; }
    }
}
