/*
 * Carries one sentence of an email body as a flat record: its text in a base and a foreign
 * language, the email it belongs to, and its template key and placeholder.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class EmailBodySentenceView
    {
        public string EmailForeignName { get; set; }
        public string EmailName { get; set; }
        public int EmailTypeId { get; set; }
        public string ForeignTextValue { get; set; }
        public int Id { get; set; }
        public string LanguageCode { get; set; }
        public string TemplateKey { get; set; }
        public string TemplateKeyPlaceholder { get; set; }
        public string TextValue { get; set; }
    }
}
