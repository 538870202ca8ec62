/*
 * Gives the same CRUD shape as the other lookup clients for tax scopes. GetTaxScopes lists them,
 * GetTaxScope reads one by byte id, and add, update and delete create, change and remove. Each
 * method is one HttpClientHelper request returning TaxScopesView data.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/TaxScopes.
    /// </summary>
    public class TaxScopesService : ITaxScopesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public TaxScopesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<TaxScopesView>> GetTaxScopes()
        {
            return await httpClientHelper.Get<IEnumerable<TaxScopesView>>("api/TaxScopes", true);
        }

        public async Task<TaxScopesView> GetTaxScope(byte id)
        {
            return await httpClientHelper.Get<TaxScopesView>($"api/TaxScopes/{id}", true);
        }

        public async Task<TaxScopesView> AddTaxScope(TaxScopesView taxTypesView)
        {
            // Posts the whole view to the collection route and returns the server's copy.
            return await httpClientHelper.Add<TaxScopesView, TaxScopesView>("api/TaxScopes", taxTypesView, true);
        }

        public async Task<TaxScopesView> UpdateTaxScope(TaxScopesView taxTypesView)
        {
            // The route id comes from taxTypesView.Id. A null argument throws before any request
            // is made.
            return await httpClientHelper.Update<TaxScopesView, TaxScopesView>($"api/TaxScopes/{taxTypesView.Id}", taxTypesView, true);
        }

        public async Task<TaxScopesView> DeleteTaxScope(byte id)
        {
            // Removes by byte id and returns the reply typed as TaxScopesView.
            return await httpClientHelper.Delete<TaxScopesView>($"api/TaxScopes/{id}", true);
        }
    }
}
