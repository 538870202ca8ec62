/*
 * Holds one other-language version of a FAQ entry: the question and answer beside their
 * translations, plus the language code.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComFaqDictionaryView
    {
        public string Answer { get; set; }
        public int EComFAQId { get; set; }
        public string ForeignAnswer { get; set; }
        public string? ForeignQuestion { get; set; }
        public int Id { get; set; }
        public string? Question { get; set; }
        public string Lang { get; set; }
    }
}
