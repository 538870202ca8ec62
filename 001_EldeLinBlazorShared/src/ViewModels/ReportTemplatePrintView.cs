/*
 * A print template of a report, with default, factory and landscape flags.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ReportTemplatePrintView
    {
        public int Id { get; set; }
        public bool IsDefault { get; set; }
        public bool IsFactory { get; set; }
        public bool IsLandscape { get; set; }
        public int ReportId { get; set; }
        public string TemplateName { get; set; }
    }
}
