namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The trial balance's filter with the company name and language its printed copy carries.
    /// </summary>
    public class TBReportFilterParameters : ReportParams
    {
        public string CompanyName { get; set; }
        public string Languages { get; set; }
    }
}
