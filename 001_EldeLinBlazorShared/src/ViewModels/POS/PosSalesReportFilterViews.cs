/*
 * Hold the users found for a sales report range, and the filter choices picked for a sales report.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ShiftUsersInSalesResportRangeView
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
    }

    public class ReportSelectionFilterView
    {
        public int SelectedFilterValue { get; set; } = (int)POSReportFilterBys.DateRange;
        public int SelectedSubFilterValue { get; set; } = (int)POSSubReportFilterBys.NoFilter;
        public int InvoiceDetailsReportType { get; set; } = (int)POSReports.Summary;
        /// <summary>
        /// DateFrom and DateTo are set from the local clock when the object is created, so the
        /// default range is the last 24 hours. UserId defaults to 0, not null.
        /// </summary>
        public DateTime DateFrom { get; set; } = DateTime.Now.AddDays(-1);
        public DateTime DateTo { get; set; } = DateTime.Now;
        public int? UserId { get; set; } = 0;
        public string ShiftId { get; set; } = string.Empty;
    }
}
