/*
 * Looks up one ISO currency by its code through a single HttpClientHelper request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class ISOCurrenciesService
{
    private readonly HttpClientHelper httpClientHelper;

    public ISOCurrenciesService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IsocurrencyView> GetISOCurrency(string CurrencyCode)
    {
        // Escaping keeps a code that contains '/' or '?' inside the one path segment instead of
        // changing the route.
        var EscapedEmail = Uri.EscapeDataString(CurrencyCode);
        return await httpClientHelper.Get<IsocurrencyView>($"api/PosISOCurrency/GetISOCurrency/{EscapedEmail}", true); ;
    }
}
