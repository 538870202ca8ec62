namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class InvoiceDeliveryDetailView
    {
        public string? AdditionalDirections { get; set; }
        public DateTime DeliveryDateTime { get; set; }
        public bool? IsDelivered { get; set; }
        public string Notes { get; set; }
    }
}
