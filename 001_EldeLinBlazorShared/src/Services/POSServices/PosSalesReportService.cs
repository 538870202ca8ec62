/*
 * Fetches the shift users within a sales report range by turning the report parameters into one
 * GET query through HttpClientHelper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosSalesReportService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosSalesReportService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<List<ShiftUsersInSalesResportRangeView>> GetShiftUsers(PosSalesReportParameters ReportParameters)
        {
            // All three dates are formatted with the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) in
            // the invariant culture, so the browser's culture has no effect. They are then
            // escaped, which turns each colon into %3A. The report type, filter value and shift id
            // are inserted without escaping.
            return await httpClientHelper.Get<List<ShiftUsersInSalesResportRangeView>>($"api/Shifts/SalesStamentHistory?InvoiceDetailsReportType={ReportParameters.InvoiceDetailsReportType}&"+
                $"SelectedFilterValue={ReportParameters.SelectedFilterValue}&"+
                $"ShiftIdValue={ReportParameters.ShiftIdValue}&"+
                $"DateFrom={Uri.EscapeDataString(ReportParameters.DateFrom.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&"+
                $"DateTo={Uri.EscapeDataString(ReportParameters.DateTo.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&"+
                $"Date={Uri.EscapeDataString(ReportParameters.Date.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}", true);
        }
    }
}
