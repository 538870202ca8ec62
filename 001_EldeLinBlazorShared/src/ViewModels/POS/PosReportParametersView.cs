/*
 * Holds the parameters for a POS report: a filter kind, an optional user, a shift and a date
 * range. FilterBy defaults to the date range filter.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosReportParametersView
    {
        public byte FilterBy { get; set; } = (byte)POSReportFilterBys.DateRange;
        public int? UserId { get; set; }
        public string UserName { get; set; } = string.Empty;
        public int ShiftId { get; set; }
        public string Shift { get; set; } = string.Empty;
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
