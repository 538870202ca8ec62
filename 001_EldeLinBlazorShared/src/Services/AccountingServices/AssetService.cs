/*
 * Forwards every call to HttpClientHelper with routes under api/FixedAssets: single-asset
 * operations put the asset id in the route, while barcode generation, depreciation type updates
 * and the depreciation run carry their data in the body or send none.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/FixedAssets: fixed assets, their depreciation types and the depreciation run.
/// </summary>
public class AssetService : IAssetService
{
    private readonly HttpClientHelper httpClientHelper;

    public AssetService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<AssetMasterView> GetAssetMaster(int Id)
    {
        return await httpClientHelper.Get<AssetMasterView>($"api/FixedAssets/{Id}", true);
    }

    public async Task<AssetPurchaseInformation> GetPurchaseInformation(int Id)
    {
        return await httpClientHelper.Get<AssetPurchaseInformation>($"api/FixedAssets/PurchaseInformation/{Id}", true);
    }

    public async Task<AssetMasterView> CreateAsset(AssetMasterRequestView asset)
    {
        // Sends an AssetMasterRequestView but reads the reply as AssetMasterView; the helper takes
        // the reply type first.
        return await httpClientHelper.Add<AssetMasterView, AssetMasterRequestView>("api/FixedAssets", asset, true);
    }

    public async Task<AssetMasterView> UpdateAsset(AssetMasterView asset)
    {
        return await httpClientHelper.Update<AssetMasterView, AssetMasterView>($"api/FixedAssets/{asset.Id}", asset, true);
    }

    public async Task DeleteAsset(int Id)
    {
        await httpClientHelper.Delete($"api/FixedAssets/{Id}", true);
    }

    public async Task<AssetView> GenerateAssetBarcode(AssetView asset)
    {
        // No id goes in the route; the asset's identity travels only in the body.
        return await httpClientHelper.Update<AssetView, AssetView>("api/FixedAssets/GenerateBarcode", asset, true);
    }

    public async Task<List<DepreciationTypeView>> GetTypes()
    {
        return await httpClientHelper.Get<List<DepreciationTypeView>>("api/FixedAssets/DepreciationTypes", true);
    }

    public async Task<DepreciationTypeView> UpdateDepreciationType(DepreciationTypeView NewType)
    {
        // As with the barcode call, the type being updated is identified only by the body.
        return await httpClientHelper.Update<DepreciationTypeView, DepreciationTypeView>("api/FixedAssets/DepreciationTypes", NewType, true);
    }

    public async Task DeleteDepreciationType(byte Id)
    {
        // Depreciation type ids are bytes, unlike the int asset ids.
        await httpClientHelper.Delete($"api/FixedAssets/DepreciationTypes/{Id}", true);
    }

    public async Task<IEnumerable<AssetDepreciationReportView>> GetDepreciationReport()
    {
        return await httpClientHelper.Get<IEnumerable<AssetDepreciationReportView>>("api/FixedAssets/DepreciationReport", true);
    }

    public async Task CalculateDepreciation()
    {
        // Passes only a route and the flag and discards the reply, so callers learn only that the
        // call completed.
        await httpClientHelper.Update<object>("api/FixedAssets/CalculateDepreciation", true);
    }
}
