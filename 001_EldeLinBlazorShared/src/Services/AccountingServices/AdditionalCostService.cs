/*
 * Thin client over HttpClientHelper: each method builds an api/AdditionalCostSetup route, taking
 * the id from the argument or the object, and passes it to the helper's Get, Add, Update or Delete
 * with the same true flag.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/AdditionalCostSetup: the kinds of additional cost (freight, customs, ...) and
/// the accounts they post to.
/// </summary>
public class AdditionalCostService : IAdditionalCostService
{
    private readonly HttpClientHelper httpClientHelper;

    public AdditionalCostService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<AdditionalCostsViewModel>> GetAllSetups()
    {
        return await httpClientHelper.Get<IEnumerable<AdditionalCostsViewModel>>("api/AdditionalCostSetup", true);
    }

    public async Task<AdditionalCostsViewModel> getSingleSetup(byte Id)
    {
        return await httpClientHelper.Get<AdditionalCostsViewModel>($"api/AdditionalCostSetup/{Id}", true);
    }

    public async Task AddSetup(AdditionalCostsViewModel newSetup)
    {
        // The helper's reply is awaited but discarded, so callers get no saved setup back, only
        // completion.
        await httpClientHelper.Add<AdditionalCostsViewModel, AdditionalCostsViewModel>("api/AdditionalCostSetup", newSetup, true);
    }

    public async Task<AdditionalCostsViewModel> UpdateSetup(AdditionalCostsViewModel newPolicy)
    {
        // The route id comes from newPolicy.Id, so the object must carry the id of the setup being
        // changed.
        return await httpClientHelper.Update<AdditionalCostsViewModel, AdditionalCostsViewModel>($"api/AdditionalCostSetup/{newPolicy.Id}", newPolicy, true);
    }

    public async Task DeleteSetup(byte id)
    {
        await httpClientHelper.Delete($"api/AdditionalCostSetup/{id}", true);
    }
}
