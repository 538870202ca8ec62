/*
 * Holds a report filter selection, free text and a date that defaults to the current time.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ReportFilterDataView
    {
        public int SelectReportFilterValue { get; set; }
        public string TextboxValue { get; set; } = string.Empty;
        public DateTime DateSelectionValue { get; set; } = DateTime.Now;
    }
}
