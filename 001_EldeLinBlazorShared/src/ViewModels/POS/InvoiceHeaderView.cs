namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class InvoiceHeaderView
    {
        public string Barcode { get; set; }
        public List<InvoiceDeliveryDetailView> InvoiceDeliveryDetail { get; set; } = new();
        public string InvoiceDetails { get; set; }
    }
}
