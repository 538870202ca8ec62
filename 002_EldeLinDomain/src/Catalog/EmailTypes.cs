/*
 * Names an email category in two languages and gathers the EmailBodySentence rows that point back
 * to it through EmailTypeId.
 */
namespace EldeLin.Domain.Catalog;

public class EmailTypes
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string ForeignName { get; set; } = string.Empty;
    public ICollection<EmailBodySentence> EmailBodySentences { get; set; } = new List<EmailBodySentence>();
}
