/*
 * Reads the company currency and the POS currencies with their denominations, and writes one
 * currency's denominations back, each through a single HttpClientHelper request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class CurrencyDenominationService
{
    private readonly HttpClientHelper httpClientHelper;

    public CurrencyDenominationService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }


    public async Task<CompanyCurrencyView> GetCompanyCurrrency()
    {
        return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo", true); ;
    }

    public async Task<IEnumerable<CurrencyView>> GetPosCurrencies()
    {
        return await httpClientHelper.Get<IEnumerable<CurrencyView>>("api/PosCurrency/AllPosCurrenciesWithDenomination", true); ;
    }

    public async Task<CurrencyView> AddorUpdateDenominations(CurrencyView SelectedCurrency, int CurrencyId)
    {
        try
        {
            // The whole SelectedCurrency is the body of an Update call, with CurrencyId in the
            // query. The catch rethrows with throw;, so the caller gets the original exception and
            // stack.
            return await httpClientHelper.Update<CurrencyView, CurrencyView>($"api/PosCurrency/AddPosCurrenciesWithDenomination?CurrencyId={CurrencyId}", SelectedCurrency, true);
        }
        catch(Exception)
        {
            throw;
        }
    }
}
