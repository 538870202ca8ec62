/*
 * Calls the POS download endpoints. It reads the download history, currencies, categories and the
 * company currency format, and sends requests that return a bool for currencies, categories,
 * products and services. Each method is one awaited HttpClientHelper call, and the service holds
 * only the injected helper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class PosDownloadsService
{
    private readonly HttpClientHelper httpClientHelper;

    public PosDownloadsService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<PosDownloadsView>> GetPosDownloadsHistory()
    {
        return await httpClientHelper.Get<IEnumerable<PosDownloadsView>>("api/PosDownloads/AllPosDownloads", true); ;
    }

    public async Task<IEnumerable<CurrencyView>> GetCurrencies()
    {
        // Reads api/Currency, a different endpoint from the POS currency list in
        // CurrencyDenominationService.
        return await httpClientHelper.Get<IEnumerable<CurrencyView>>("api/Currency", true); ;
    }

    public async Task<IEnumerable<PosCategory>> GetAllCategories()
    {
        return await httpClientHelper.Get<IEnumerable<PosCategory>>("api/PosDownloads/GetAllCategories", true); ;
    }

    public async Task<PosDownloadsView> AddDownloadEntry(PosDownloadsView newDownloadEntry)
    {
        // AddDownloadEntry and UpdateDownloadEntry both send the entry through the helper's Update
        // method; only the endpoint differs.
        return await httpClientHelper.Update<PosDownloadsView, PosDownloadsView>("api/PosDownloads/DownloadEntry", newDownloadEntry, true); ;
    }

    public async Task<PosDownloadsView> UpdateDownloadEntry(PosDownloadsView newDownloadEntry)
    {
        return await httpClientHelper.Update<PosDownloadsView, PosDownloadsView>("api/PosDownloads/UpdateDownloadEntry", newDownloadEntry, true); ;
    }

    public async Task<bool> AddCurrency()
    {
        // Sends no body, and the bool comes back from the helper; AddCategory below works the same
        // way.
        return await httpClientHelper.Update<bool>("api/PosDownloads/AddPosCurrency", true); ;
    }


    public async Task<bool> CheckPriceGroup(int LocationId)
    {
        return await httpClientHelper.Get<bool>($"api/PosDownloads/CheckPriceGroup/{LocationId}", true); ;
    }



    public async Task<bool> AddCategory()
    {
        return await httpClientHelper.Update<bool>("api/PosDownloads/AddPosCategory", true); ;
    }

    public async Task<IEnumerable<ProductCategoryView>> GetCategories()
    {
        return await httpClientHelper.Get<IEnumerable<ProductCategoryView>>("api/PosDownloads/GetProductCategories", true); ;
    }

    public async Task<bool> AddProduct(int Type, int CategoryId, string DateFrom, string DateTo, string Barcode, short TargetLocationId)
    {
        // Type and TargetLocationId form the path, while CategoryId, DateFrom, DateTo and Barcode
        // go into the query as given. Type 1, category 5 and location 3 give
        // "api/PosDownloads/AddPosProducts/1/3?CategoryId=5&...".
        return await httpClientHelper.Update<bool>($"api/PosDownloads/AddPosProducts/{Type}/{TargetLocationId}?CategoryId={CategoryId}&DateFrom={DateFrom}&DateTo={DateTo}&Barcode={Barcode}", true); ;
    }
    public async Task<bool> DownloadServices(byte? Type = null, string Code = null)
    {
        // A null Type or Code renders as an empty value, so the defaults send
        // "api/PosServices?code=&Type=".
        return await httpClientHelper.Add<bool>($"api/PosServices?code={Code}&Type={Type}", true); ;
    }

    public async Task<CompanyCurrencyView> GetCurrencyFormat()
    {
        // Same endpoint as GetCompanyCurrrency in the other services.
        return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true); ;
    }

}
