using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Asset: fixed assets, their depreciation types and the depreciation run.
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
        return await httpClientHelper.Get<AssetMasterView>($"api/Asset/{Id}", true);
    }

    public async Task<AssetPurchaseInformation> GetPurchaseInformation(int Id)
    {
        return await httpClientHelper.Get<AssetPurchaseInformation>($"api/Asset/PurchaseInformation/{Id}", true);
    }

    public async Task<AssetMasterView> CreateAsset(AssetMasterRequestView asset)
    {
        return await httpClientHelper.Add<AssetMasterView, AssetMasterRequestView>("api/Asset", asset, true);
    }

    public async Task<AssetMasterView> UpdateAsset(AssetMasterView asset)
    {
        return await httpClientHelper.Update<AssetMasterView, AssetMasterView>($"api/Asset/{asset.Id}", asset, true);
    }

    public async Task DeleteAsset(int Id)
    {
        await httpClientHelper.Delete($"api/Asset/{Id}", true);
    }

    public async Task<AssetView> GenerateAssetBarcode(AssetView asset)
    {
        return await httpClientHelper.Update<AssetView, AssetView>("api/Asset/GenerateBarcode", asset, true);
    }

    public async Task<List<DepreciationTypeView>> GetTypes()
    {
        return await httpClientHelper.Get<List<DepreciationTypeView>>("api/Asset/DepreciationTypes", true);
    }

    public async Task<DepreciationTypeView> UpdateDepreciationType(DepreciationTypeView NewType)
    {
        return await httpClientHelper.Update<DepreciationTypeView, DepreciationTypeView>("api/Asset/DepreciationTypes", NewType, true);
    }

    public async Task DeleteDepreciationType(byte Id)
    {
        await httpClientHelper.Delete($"api/Asset/DepreciationTypes/{Id}", true);
    }

    public async Task<IEnumerable<AssetDepreciationReportView>> GetDepreciationReport()
    {
        return await httpClientHelper.Get<IEnumerable<AssetDepreciationReportView>>("api/Asset/DepreciationReport", true);
    }

    public async Task CalculateDepreciation()
    {
        await httpClientHelper.Update<object>("api/Asset/CalculateDepreciation", true);
    }
}
