namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenExplanationView
    {
        public string Explaination { get; set; }
        public string ForeignExplanation { get; set; }
        public int Id { get; set; }
        public int ScreenId { get; set; }
    }
}
