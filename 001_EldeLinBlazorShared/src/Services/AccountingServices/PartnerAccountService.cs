/*
 * Fetches one partner account by Id from the API through the shared HttpClientHelper and holds no
 * other state.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

public class PartnerAccountService
{
    private readonly HttpClientHelper httpClientHelper;

    public PartnerAccountService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }
    public async Task<PartnerAccount> GetPartnerAccount(int Id)
    {
        return await httpClientHelper.Get<PartnerAccount>($"api/PartnerAccount/{Id}",true);
    }
}
