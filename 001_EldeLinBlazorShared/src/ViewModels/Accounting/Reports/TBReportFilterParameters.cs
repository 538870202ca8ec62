namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class TBReportFilterParameters
    {
        public string CompanyName { get; set; }
        public string Languages { get; set; }
        public int ReportTemplateId { get; set; }
    }
}
