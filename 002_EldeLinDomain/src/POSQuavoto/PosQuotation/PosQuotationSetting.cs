/*
 * Keeps per-company settings for printed quotations: company and foreign names, address, Brn, Trn,
 * contact, default comments, header colour and a flag for printing the foreign name.
 */
namespace EldeLin.Domain.POSQuavoto.PosQuotation;

public class PosQuotationSetting
{
    public int Id { get; set; }
    public byte CompanyId { get; set; }
    public string? CompanyName { get; set; }
    public string? CompanyForeignName { get; set; }
    public string? Address { get; set; }
    public string? Brn { get; set; }
    public string? Trn { get; set; }
    /// <summary>
    /// Contact and HeaderColour are typed nullable but default to empty strings, so a new setting
    /// reads empty, not null.
    /// </summary>
    public string? Contact { get; set; } = string.Empty;
    public string? DefaultComments { get; set; }
    public string? HeaderColour { get; set; } = string.Empty;
    public bool PrintForeignName { get; set; }
}
