/*
 * Holds a quotation header with customer, business, address and comments, plus its detail lines.
 * QuoteNumber defaults to "QUOTE", and the detail list starts empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosQuotationHeaderView
    {
        public int Id { get; set; }
        public string CustomerName { get; set; }
        public string QuoteNumber { get; set; } = "QUOTE";
        public string BusinessName { get; set; }
        public string Address { get; set; }
        public string? Comments { get; set; }
        public byte CompanyId { get; set; }
        public List<PosQuotationDetailView> PosQuotationDetails { get; set; } = new List<PosQuotationDetailView>();

    }
}
