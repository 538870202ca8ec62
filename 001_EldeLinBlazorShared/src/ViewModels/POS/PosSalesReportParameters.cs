/*
 * Holds the values passed to a sales report. By default it is a summary over a date range, with
 * dates taken from the local clock at creation.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosSalesReportParameters
    {
        public string ShiftIdValue { get; set; } = string.Empty;
        public int InvoiceDetailsReportType { get; set; } = (int)POSReports.Summary;
        public int SelectedFilterValue { get; set; } = (int)POSReportFilterBys.DateRange;
        public DateTime DateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime DateTo { get; set; } = DateTime.Now;
        public DateTime Date { get; set; } = DateTime.Now;

    }
}
