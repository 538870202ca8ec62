/*
 * Holds one piece of email body text in two language variants, tagged by template key and language
 * code, and tied to an EmailTypes row through EmailTypeId.
 */
namespace EldeLin.Domain.Catalog;

public class EmailBodySentence
{
    public int Id { get; set; }
    public string TemplateKey { get; set; } = string.Empty;
    public string TextValue { get; set; } = string.Empty;
    public string ForeignTextValue { get; set; } = string.Empty;
    public string LanguageCode { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public int EmailTypeId { get; set; }
    public EmailTypes? EmailType { get; set; }
}
