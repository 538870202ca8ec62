namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// The captions a company prints on its point-of-sale invoices for each field.
    /// </summary>
    public class PosInvoiceDesignerView
    {
        public PosInvoiceDesignerView Clone() => (PosInvoiceDesignerView)MemberwiseClone();
        public int Id { get; set; }
        public string Description { get; set; }
        public string TotalAmount { get; set; }
        public string Paid { get; set; }
        public string Balance { get; set; }
        public string Reference { get; set; }
        public string ReferenceNumber { get; set; }
        public string Comment { get; set; }
    }
}
