/*
 * Forwards asset possession calls to HttpClientHelper: three reads return AssetPositionView lists
 * filtered by asset, by asset master or by employee, each through its own By route, and create,
 * delete and the employee lookup use the same helper and the same true flag.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/AssetPossision: which employee holds which asset.
/// </summary>
public class AssetPossisionService : IAssetPossisionService
{
    private readonly HttpClientHelper httpClientHelper;

    public AssetPossisionService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<List<AssetPositionView>> GetAssetPossisions(int IdAsset)
    {
        return await httpClientHelper.Get<List<AssetPositionView>>($"api/AssetPossision/ByAsset/{IdAsset}", true);
    }

    public async Task<List<AssetPositionView>> PossisionByAssetMaster(int assetMasterId)
    {
        return await httpClientHelper.Get<List<AssetPositionView>>($"api/AssetPossision/ByAssetMaster/{assetMasterId}", true);
    }

    public async Task<List<AssetPositionView>> GetPossessionByEmployee(int employeeId)
    {
        return await httpClientHelper.Get<List<AssetPositionView>>($"api/AssetPossision/ByEmployee/{employeeId}", true);
    }

    public async Task<AssetPositionView> CreateAssetPossision(AssetPositionView assetPossision)
    {
        // The helper's first type argument is the reply type and the second the body type; here
        // both are AssetPositionView.
        return await httpClientHelper.Add<AssetPositionView, AssetPositionView>("api/AssetPossision", assetPossision, true);
    }

    public async Task<bool> DeleteAssetPossision(int Id)
    {
        // Returns the helper's bool reply for the delete, not the removed record.
        return await httpClientHelper.Delete<bool>($"api/AssetPossision/{Id}", true);
    }

    public async Task<PagedList<EmployeeViewModel>> GetEmployees()
    {
        // No paging parameters are sent, though the reply is a PagedList.
        return await httpClientHelper.Get<PagedList<EmployeeViewModel>>("api/AssetPossision/Employees", true);
    }
}
