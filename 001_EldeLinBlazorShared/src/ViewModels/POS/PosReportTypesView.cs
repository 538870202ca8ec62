/*
 * Holds a report type's id and its name, which starts empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosReportTypesView
    {
        public int Id { get; set; }
        public string ReportTypeName { get; set; } = string.Empty;
    }
}
