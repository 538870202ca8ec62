/*
 * Builds the query string for the financial report endpoints from a ReportParams, as name=value
 * pairs joined by "&". The dates, report type, template id and every switch are always written;
 * the three optional ids are added only when they have a value. The result has no leading "?", so
 * the caller adds one, as GetTBReport does.
 */
using System.Globalization;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>The financial reports' filter as a query string, one pair per filter value.</summary>
    internal static class ReportQuery
    {
        public static string Of(ReportParams parameters)
        {
            var pairs = new List<string>
            {
                "DateFrom=" + parameters.DateFrom.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                "DateTo=" + parameters.DateTo.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                "FinancialReportType=" + (byte)parameters.FinancialReportType,
                "ReportTemplateId=" + parameters.ReportTemplateId,
                "IncludeDebitAndCredit=" + parameters.IncludeDebitAndCredit,
                "IncludeDrafts=" + parameters.IncludeDrafts,
                "IncludeForeignNames=" + parameters.IncludeForeignNames,
                "IncludeOpening=" + parameters.IncludeOpening,
                "IncludeZeroBalances=" + parameters.IncludeZeroBalances,
                "OpeningBalances=" + parameters.OpeningBalances,
                "PrintReport=" + parameters.PrintReport,
                "IsLandscape=" + parameters.IsLandscape,
            };
            // A null id is left out entirely rather than sent empty; a CostCentreId of 5 adds
            // "CostCentreId=5".
            if (parameters.CostCentreId.HasValue)
            {
                pairs.Add("CostCentreId=" + parameters.CostCentreId);
            }
            if (parameters.PartnerId.HasValue)
            {
                pairs.Add("PartnerId=" + parameters.PartnerId);
            }
            if (parameters.SearchAccount.HasValue)
            {
                pairs.Add("SearchAccount=" + parameters.SearchAccount);
            }
            return string.Join("&", pairs);
        }
    }
}
