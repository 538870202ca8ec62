/*
 * Reads and changes the fixed-asset categories kept under api/AssetCategory, and adds new asset
 * properties. Each method makes a single request through the shared HttpClientHelper and returns
 * its reply as a view model. The class holds no state of its own beyond that helper, so its calls
 * can come in any order.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Assets;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/AssetCategory: fixed-asset categories and the properties their assets carry.
/// </summary>
public class AssetCategoryService : IAssetCategoryService
{
    private readonly HttpClientHelper httpClientHelper;

    public AssetCategoryService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<AssetCategoryView>> GetAssetCategories()
    {
        return await httpClientHelper.Get<IEnumerable<AssetCategoryView>>("api/AssetCategory", true);
    }

    public async Task<AssetCategoryView> GetAssetCategory(int id)
    {
        return await httpClientHelper.Get<AssetCategoryView>($"api/AssetCategory/{id}", true);
    }

    public async Task<AssetCategoryView> AddAssetCategory(AssetCategoryView assetCategory)
    {
        return await httpClientHelper.Add<AssetCategoryView, AssetCategoryView>("api/AssetCategory", assetCategory, true);
    }

    /// <summary>
    /// The route takes the id from the category itself, so the category passed in must already
    /// carry its stored Id.
    /// </summary>
    public async Task<AssetCategoryView> UpdateAssetCategory(AssetCategoryView assetCategory)
    {
        return await httpClientHelper.Update<AssetCategoryView, AssetCategoryView>($"api/AssetCategory/{assetCategory.Id}", assetCategory, true);
    }

    public async Task<AssetCategoryView> DeleteAssetCategory(int Id)
    {
        // Only the id goes to the server; the reply is read as the category.
        return await httpClientHelper.Delete<AssetCategoryView>($"api/AssetCategory/{Id}", true);
    }

    /// <summary>
    /// The property is posted to its own route under api/AssetCategory, with no category id in the
    /// path.
    /// </summary>
    public async Task<AssetPropertyVm> AddNewProperty(AssetPropertyVm newProperty)
    {
        return await httpClientHelper.Add<AssetPropertyVm, AssetPropertyVm>("api/AssetCategory/Property", newProperty, true);
    }
}
