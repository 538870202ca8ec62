/*
 * Pie chart data split into bills and invoices, each as a list of PieChartItem.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PieChartView
    {
        public List<PieChartItem> Bills { get; set; }
        public List<PieChartItem> Invoices { get; set; }
    }
}
