/*
 * Lists, adds, updates and deletes countries through api/Country, one request per method, with no
 * state kept.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Country.
    /// </summary>
    public class CountryService : ICountryService
    {
        private readonly HttpClientHelper httpClientHelper;

        public CountryService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<CountryView>> GetCountries()
        {
            return await httpClientHelper.Get<IEnumerable<CountryView>>("api/Country", true);
        }

        public async Task<CountryView> Add(CountryView CountryView)
        {
            return await httpClientHelper.Add<CountryView, CountryView>("api/Country", CountryView, true);
        }

        public async Task<CountryView> Update(byte id, CountryView CountryView)
        {
            // The id is passed apart from the view and fills the route, so it decides which
            // country changes.
            return await httpClientHelper.Update<CountryView, CountryView>($"api/Country/{id}", CountryView, true);
        }

        public async Task<object> Delete(byte id)
        {
            // The result is typed object, so callers must cast or inspect it themselves.
            return await httpClientHelper.Delete<object>($"api/Country/{id}", true);
        }
    }
}
