namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A line of a point-of-sale invoice: the product and the quantity sold.
    /// </summary>
    public class InvoiceDetailView
    {
        public int Id { get; set; }
        public int InvoiceHeaderId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ProductDescription2 { get; set; }
        public double Quantity { get; set; }
    }
}
