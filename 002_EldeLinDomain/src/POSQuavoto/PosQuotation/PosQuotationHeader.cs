/*
 * Holds a quotation's customer details, quote number, comments and byte company id, with its lines
 * in PosQuotationDetails. That list starts empty, so lines can be added to a new header without a
 * null check.
 */
namespace EldeLin.Domain.POSQuavoto.PosQuotation;
public class PosQuotationHeader
{
    public int Id { get; set; }
    public string? CustomerName { get; set; }
    public string? BusinessName { get; set; }
    public string? Address { get; set; }
    public string? QuoteNumber { get; set; }
    public string? Comments { get; set; }
    public byte CompanyId { get; set; }

    public virtual ICollection<PosQuotationDetail> PosQuotationDetails { get; set; } = new List<PosQuotationDetail>();
}
