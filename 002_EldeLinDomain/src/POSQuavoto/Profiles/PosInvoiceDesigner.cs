/*
 * Stores per-company invoice printout text under the names Description, TotalAmount, Paid,
 * Balance, Reference, ReferenceNumber and Comment, all optional strings rather than numbers.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;
public class PosInvoiceDesigner
{
    public int Id { get; set; }
    public byte CompanyId { get; set; }
    public string? Description { get; set; }
    public string? TotalAmount { get; set; }
    public string? Paid { get; set; }
    public string? Balance { get; set; }
    public string? Reference { get; set; }
    public string? ReferenceNumber { get; set; }
    public string? Comment { get; set; }
}
