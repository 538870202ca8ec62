namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// Invoices of one status since the last stock update, for the dashboard chart.
    /// </summary>
    public class EComDashboardChartView
    {
        public string StatusType { get; set; }
        public int Value { get; set; }
    }
}
