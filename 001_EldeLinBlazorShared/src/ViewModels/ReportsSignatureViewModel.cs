namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ReportsSignatureViewModel
    {
        public int Id { get; set; }
    }
}
