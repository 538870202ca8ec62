/*
 * A report type, given as a byte id and a name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ReportType
    {
        public byte Id { get; set; }
        public string ReportName { get; set; }
    }
}
