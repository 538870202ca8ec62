/*
 * Currency client over api/Currency that forwards every call to HttpClientHelper, covering company
 * currencies, two master currency lists, per-company lookups, a transaction check, and adds with
 * or without a company. GetCurrencies is the one method that reshapes the reply, wrapping it in an
 * ObservableCollection.
 */
using System.Collections.ObjectModel;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Currency: the company's currencies and the master list they are picked from.
/// </summary>
public class CurrencyService : ICurrencyService
{
    private readonly HttpClientHelper httpClientHelper;

    public CurrencyService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<ObservableCollection<Currencies>> GetCurrencies()
    {
        // Read as a List so the ObservableCollection can be built from it; a null reply becomes an
        // empty collection, so callers always get an instance.
        var currencies = await httpClientHelper.Get<List<Currencies>>("api/Currency", true);
        return new ObservableCollection<Currencies>(currencies ?? new List<Currencies>());
    }

    public async Task<List<MasterCurrency>> GetMasterCurrencies()
    {
        return await httpClientHelper.Get<List<MasterCurrency>>("api/Currency/MasterCurrencies", true);
    }

    public async Task<IEnumerable<CurrencyMasterView>> GetAllMasterCurrencies()
    {
        // Two master lists: MasterCurrencies returns MasterCurrency items, AllMasterCurrencies
        // returns CurrencyMasterView items.
        return await httpClientHelper.Get<IEnumerable<CurrencyMasterView>>("api/Currency/AllMasterCurrencies", true);
    }

    /// <summary>
    /// A null company gives the active company's currencies.
    /// </summary>
    public async Task<IEnumerable<Currencies>> GetAllCurrencies(byte? CompanyId)
    {
        // Null interpolates as an empty string, giving CompanyId= with no value; 3 gives
        // api/Currency/All?CompanyId=3.
        return await httpClientHelper.Get<IEnumerable<Currencies>>($"api/Currency/All?CompanyId={CompanyId}", true);
    }

    public async Task<Currencies> GetCurrency(int id)
    {
        return await httpClientHelper.Get<Currencies>($"api/Currency/{id}", true);
    }

    public async Task<Currencies> AddCurrency(Currencies currencies)
    {
        return await httpClientHelper.Add<Currencies, Currencies>("api/Currency", currencies, true);
    }

    /// <summary>
    /// Used by the company wizard, before the company exists.
    /// </summary>
    public async Task<Currencies> AddCurrencyWOCompany(Currencies currencies)
    {
        return await httpClientHelper.Add<Currencies, Currencies>("api/Currency/WithoutCompany", currencies, true);
    }

    public async Task<bool> CurrencyHasTransactions(byte Id)
    {
        // Takes a byte id while GetCurrency and DeleteCurrency take int; the bool reply is passed
        // through unchanged.
        return await httpClientHelper.Get<bool>($"api/Currency/HasTransactions/{Id}", true);
    }

    public async Task<Currencies> UpdateCurrency(Currencies currencies)
    {
        // The route id comes from currencies.Id, so the object must be non-null and carry its id.
        return await httpClientHelper.Update<Currencies, Currencies>($"api/Currency/{currencies.Id}", currencies, true);
    }

    public async Task<bool> DeleteCurrency(int id)
    {
        return await httpClientHelper.Delete<bool>($"api/Currency/{id}", true);
    }
}
