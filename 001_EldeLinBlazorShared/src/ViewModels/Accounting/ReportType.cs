namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ReportType
    {
        public int Id { get; set; }
        public string ReportName { get; set; }
    }
}
