/*
 * Wraps the e-commerce settings endpoints through the injected HttpClientHelper. It reads and
 * updates the settings object, adds and removes countries and locations, and fetches company
 * currency data from a POS download route. Removals use Update with the item's Id in the route and
 * the item as the body. The only shared state is the helper.
 */
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.ECommerce ;


public class EComSettingsService
{
    private readonly HttpClientHelper httpClientHelper;

    public EComSettingsService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<CompanyCurrencyView> GetCompanyCurrrency()
    {
        // The currency comes from the PosDownloads controller rather than EComSettings, which is
        // why the POS view models are imported.
        return await httpClientHelper.Get<CompanyCurrencyView>("api/PosDownloads/CompanyCurrencyInfo");
    }
    
    public async Task<EComSettingsView> GetEComSettings()
    {
        return await httpClientHelper.Get<EComSettingsView>("api/EComSettings");
    }

    public async Task<EComSettingsView> UpdateEComSettings(EComSettingsView NewSettings)
    {
        return await httpClientHelper.Update<EComSettingsView, EComSettingsView>("api/EComSettings/UpdateSettings", NewSettings);
    }


    /// <summary>
    /// Removes a country through Update. NewSettings.Id is read for the route, so the argument must
    /// not be null.
    /// </summary>
    public async Task<EComCountriesView> DeleteCountry(EComCountriesView NewSettings)
    {
        return await httpClientHelper.Update<EComCountriesView, EComCountriesView>($"api/EComSettings/DeleteCountry/{NewSettings.Id}", NewSettings);
    }


    /// <summary>
    /// Follows the same pattern as DeleteCountry, applied to locations.
    /// </summary>
    public async Task<EComLocationsView> DeleteLocation(EComLocationsView NewSettings)
    {
        return await httpClientHelper.Update<EComLocationsView, EComLocationsView>($"api/EComSettings/DeleteLocation/{NewSettings.Id}", NewSettings);
    }


    public async Task<EComCountriesView> AddnewCountry(EComCountriesView NewCountry)
    {
        return await httpClientHelper.Add<EComCountriesView, EComCountriesView>("api/EComSettings/AddCountry", NewCountry);
    }

    public async Task<EComLocationsView> AddnewLocation(EComLocationsView NewLocation)
    {
        return await httpClientHelper.Add<EComLocationsView, EComLocationsView>("api/EComSettings/AddLocation", NewLocation);
    }

    public async Task UpdateLocation(EComLocationsView NewLocation)
    {
        // Uses the single-type Update overload, so the caller receives nothing back.
        await httpClientHelper.Update<EComLocationsView>("api/EComSettings/UpdateLocation", NewLocation);
    }

}
