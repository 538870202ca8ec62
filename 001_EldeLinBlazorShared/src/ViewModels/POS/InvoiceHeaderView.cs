namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A point-of-sale invoice: its barcode, delivery details and lines.
    /// </summary>
    public class InvoiceHeaderView
    {
        public int Id { get; set; }
        public string Barcode { get; set; }
        public List<InvoiceDeliveryDetailView> InvoiceDeliveryDetail { get; set; } = new();
        public List<InvoiceDetailView> InvoiceDetails { get; set; } = new();
    }
}
