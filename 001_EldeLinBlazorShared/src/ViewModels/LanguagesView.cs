/*
 * A language choice: a byte id, its culture string and a display name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LanguagesView
    {
        public byte Id { get; set; }
        public string LangCulture { get; set; }
        public string LanguageName { get; set; }
    }
}
