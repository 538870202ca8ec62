using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Reports
{
    /// <summary>
    /// Client for api/InventoryReports.
    /// </summary>
    public class ReportsService : IReportsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public ReportsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The product's opening balance, totals in and out, and closing balance for the period,
        /// at one location or, with none, over all of them.
        /// </summary>
        public async Task<ProductMovementReportHeaderView> GetProductMovementReportHeader(string SKU, int? LocationId, DateTime? DateFrom, DateTime? DateTo)
        {
            return await httpClientHelper.Get<ProductMovementReportHeaderView>($"api/InventoryReports/ProductMovementHeader?SKU={Uri.EscapeDataString(SKU ?? string.Empty)}&LocationId={LocationId}&DateFrom={Date(DateFrom)}&DateTo={Date(DateTo)}", true);
        }

        /// <summary>
        /// The same figures for a fixed asset.
        /// </summary>
        public async Task<ProductMovementReportHeaderView> GetAssetMovementReportHeader(int? AssetId, int? LocationId, DateTime? DateFrom, DateTime? DateTo)
        {
            return await httpClientHelper.Get<ProductMovementReportHeaderView>($"api/InventoryReports/AssetMovementHeader?AssetId={AssetId}&LocationId={LocationId}&DateFrom={Date(DateFrom)}&DateTo={Date(DateTo)}", true);
        }

        public async Task<List<MovementOfProductAccordingToCustomersView>> GetMovementOfProductAccordingToCustomer(MovementOfProductAccordingToCustomersParameter parameters)
        {
            return await httpClientHelper.Add<List<MovementOfProductAccordingToCustomersView>, MovementOfProductAccordingToCustomersParameter>("api/InventoryReports/MovementOfProductAccordingToCustomers", parameters, true);
        }

        private static string Date(DateTime? date) => date?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
