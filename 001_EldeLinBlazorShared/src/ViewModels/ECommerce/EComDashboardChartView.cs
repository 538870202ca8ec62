namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComDashboardChartView
    {
        public string Value { get; set; }
    }
}
