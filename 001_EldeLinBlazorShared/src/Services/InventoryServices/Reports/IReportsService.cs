/*
 * Declares three report loaders. Two return movement headers, one for a product chosen by SKU and
 * one for an asset chosen by id, each narrowed by an optional location and date range. The third
 * returns a per-customer product movement list built from a single parameter object.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Reports
{
    /// <summary>
    /// Inventory report data that the report screens load beside their grids.
    /// </summary>
    public interface IReportsService
    {
        Task<ProductMovementReportHeaderView> GetProductMovementReportHeader(string SKU, int? LocationId, DateTime? DateFrom, DateTime? DateTo);
        Task<ProductMovementReportHeaderView> GetAssetMovementReportHeader(int? AssetId, int? LocationId, DateTime? DateFrom, DateTime? DateTo);
        Task<List<MovementOfProductAccordingToCustomersView>> GetMovementOfProductAccordingToCustomer(MovementOfProductAccordingToCustomersParameter parameters);
    }
}
