/*
 * Six independent reads for the assets dashboard, each a single Get on its own api/AssetsDashboard
 * route with the same true flag; no call depends on another's result, so a page may fetch them in
 * any order.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Figures for the fixed-assets dashboard, each from its own api/AssetsDashboard route.
/// </summary>
public class AssetsDashboardService
{
    private readonly HttpClientHelper httpClientHelper;

    public AssetsDashboardService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<List<DocumentTypeView>> GetDocumentTypes()
    {
        return await httpClientHelper.Get<List<DocumentTypeView>>("api/AssetsDashboard/DocumentTypes", true);
    }

    public async Task<List<DocumentStatus>> GetStatusInventory()
    {
        return await httpClientHelper.Get<List<DocumentStatus>>("api/AssetsDashboard/StatusInventory", true);
    }

    public async Task<List<PivotTableView>> GetTableData()
    {
        // Rows come back as PivotTableView items for the dashboard's table.
        return await httpClientHelper.Get<List<PivotTableView>>("api/AssetsDashboard/TableData", true);
    }

    public async Task<AssetsCardView> GetDataCards()
    {
        // The cards come back as one AssetsCardView object, not a list.
        return await httpClientHelper.Get<AssetsCardView>("api/AssetsDashboard/Cards", true);
    }

    public async Task<List<AssetsByCategoryView>> GetAssetsByCategory()
    {
        // Category and location breakdowns use separate routes and return separate view types.
        return await httpClientHelper.Get<List<AssetsByCategoryView>>("api/AssetsDashboard/AssetsByCategory", true);
    }

    public async Task<List<AssetsByLocationView>> GetAssetsByLocation()
    {
        return await httpClientHelper.Get<List<AssetsByLocationView>>("api/AssetsDashboard/AssetsByLocation", true);
    }
}
