/*
 * Holds the filter a financial report is requested with: the date range, report type and template,
 * optional cost centre, partner and account, and switches for what to include and how to print.
 * ReportQuery turns it into a query string.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class ReportParams
    {
        public int? CostCentreId { get; set; }
        /// <summary>
        /// CostCentreName and PartnerName are not written into the query by ReportQuery; only the
        /// ids are sent.
        /// </summary>
        public string CostCentreName { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public FinancialReportType FinancialReportType { get; set; }
        public bool IncludeDebitAndCredit { get; set; }
        public bool IncludeDrafts { get; set; }
        public bool IncludeForeignNames { get; set; }
        public bool IncludeOpening { get; set; }
        public bool IncludeZeroBalances { get; set; }
        public bool IsLandscape { get; set; }
        public bool OpeningBalances { get; set; }
        public int? PartnerId { get; set; }
        public string PartnerName { get; set; }
        /// <summary>
        /// When true, the trial balance read returns only the PDF and leaves the lines and totals
        /// untouched.
        /// </summary>
        public bool PrintReport { get; set; }
        public short ReportTemplateId { get; set; }
        public int? SearchAccount { get; set; }
    }
}
