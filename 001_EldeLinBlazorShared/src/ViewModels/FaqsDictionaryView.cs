/*
 * One language's version of a question and answer: the base and foreign texts side by side, tied
 * to its entry through FaqsId and to a language through Lang.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class FaqsDictionaryView
    {
        public string Answer { get; set; }
        public int FaqsId { get; set; }
        public string ForeignAnswer { get; set; }
        public string ForeignQuestion { get; set; }
        public int Id { get; set; }
        public string Lang { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
        public string Question { get; set; }
    }
}
