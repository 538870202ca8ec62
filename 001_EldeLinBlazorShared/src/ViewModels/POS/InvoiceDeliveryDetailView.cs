namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Where and when an invoice is delivered: the customer's contact, the address and whether it
    /// was delivered.
    /// </summary>
    public class InvoiceDeliveryDetailView
    {
        public int Id { get; set; }
        public int InvoiceHeaderId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string AltPhone { get; set; }
        public string Apartment { get; set; }
        public string Building { get; set; }
        public string Road { get; set; }
        public string Area { get; set; }
        public string Block { get; set; }
        public string? AdditionalDirections { get; set; }
        public DateTime DeliveryDateTime { get; set; }
        public bool? IsDelivered { get; set; }
        public string Notes { get; set; }
    }
}
