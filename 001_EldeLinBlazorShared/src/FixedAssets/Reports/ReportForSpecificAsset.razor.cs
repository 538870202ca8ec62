/*
 * Code-behind for an authorized page that reports on one fixed asset. On first load it fetches a
 * translation dictionary and then raises RenderPage. Each later asset selection goes through
 * AssetChanged, which fills AssetMaster over HTTP and PurchaseInformation through the asset
 * service.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.FixedAssets.Reports;

[Authorize]
public partial class ReportForSpecificAsset
{
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    [Inject]
    public IDictionaryService _DictionaryService { get; set; }
    [Inject]
    public HttpClientHelper HttpClient { get; set; }
    [Inject]
    public IAssetService AssetService { get; set; }
    [Inject]
    public SharedAuthService SharedAuthService { get; set; }
    public int AssetId { get; set; }
    public Dictionary<string, string> ADictionary { get; set; } = new Dictionary<string, string>();
    /// <summary>
    /// Returns null for a key that is absent, including every key before OnInitializedAsync has
    /// replaced the empty dictionary.
    /// </summary>
    public string Translate(string key)
    {
        return ADictionary.GetValueOrDefault(key);
    }
    public bool RenderPage { get; set; }
    public AssetMasterView AssetMaster { get; set; } = new();
    public AssetPurchaseInformation PurchaseInformation { get; set; }

    protected async override Task OnInitializedAsync()
    {
        ADictionary = await _DictionaryService.GetDictionary(134);
        // Set only after the dictionary await completes, so the flag marks that translations are
        // available.
        RenderPage = true;
    }
    public async Task AssetChanged(VoucherAsset asset)
    {
        AssetId = asset.Id;
        // An Id of 0 is treated as no selection: no request is made and AssetMaster becomes an
        // empty view.
        if (asset.Id != 0)
        {
            var assetMaster = await HttpClient.Get<AssetMasterView>($"api/FixedAssets/GetAssetMaster/{AssetId}",true);
            AssetMaster = assetMaster;

            // Runs only after the master request has completed; the two calls are sequential, not
            // parallel.
            PurchaseInformation = await AssetService.GetPurchaseInformation(AssetId);

        }
        else
        {
            AssetMaster = new AssetMasterView();
        }
    }
}
