namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class ReportParams
    {
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string IncludeDrafts { get; set; }
        public bool IncludeForeignNames { get; set; }
        public string IncludeOpening { get; set; }
        public decimal IncludeZeroBalances { get; set; }
        public bool IsLandscape { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        public bool PrintReport { get; set; }
        public int? ReportTemplateId { get; set; }
        public int SearchAccount { get; set; }
    }
}
