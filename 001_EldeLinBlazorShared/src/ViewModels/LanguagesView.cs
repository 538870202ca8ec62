namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LanguagesView
    {
        public string LangCulture { get; set; }
    }
}
