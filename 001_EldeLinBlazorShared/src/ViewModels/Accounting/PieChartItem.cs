namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// One slice of a dashboard pie: a document status and how many documents have it.
    /// </summary>
    public class PieChartItem
    {
        public string Status { get; set; }
        public int Count { get; set; }
    }
}
