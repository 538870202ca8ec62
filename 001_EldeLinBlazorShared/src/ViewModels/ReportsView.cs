namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A report whose print templates the report designer edits.
    /// </summary>
    public class ReportsView
    {
        public int Id { get; set; }
        public string ReportName { get; set; }
    }
}
