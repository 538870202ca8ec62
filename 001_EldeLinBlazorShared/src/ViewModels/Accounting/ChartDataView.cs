/*
 * One month of the revenue chart: the short and full month names, expenses, revenues and profit.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ChartDataView
    {
        public string Month { get; set; }
        public string FullNameMonth { get; set; }
        public double Expenses { get; set; }
        public double Revenues { get; set; }
        public double Profit { get; set; }
    }
}
