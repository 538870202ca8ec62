/*
 * A module's question and answer, with its foreign-language versions held as a list of
 * FaqsDictionaryView entries.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class FaqView
    {
        public string Answer { get; set; }
        public List<FaqsDictionaryView> ForeignFAQs { get; set; }
        public int Id { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
        public string Question { get; set; }
    }
}
