/*
 * Provides CRUD for tax types through HttpClientHelper: list all, read one by byte id, add, update
 * and delete. Every method is a single request, and every method except the list returns one
 * TaxTypesView from the server's reply.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/TaxTypes.
    /// </summary>
    public class TaxTypesService : ITaxTypesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public TaxTypesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<TaxTypesView>> GetTaxTypes()
        {
            return await httpClientHelper.Get<IEnumerable<TaxTypesView>>("api/TaxTypes", true);
        }

        public async Task<TaxTypesView> GetTaxType(byte id)
        {
            return await httpClientHelper.Get<TaxTypesView>($"api/TaxTypes/{id}", true);
        }

        public async Task<TaxTypesView> AddTaxTypes(TaxTypesView taxTypesView)
        {
            // Posts the whole view to the collection route and returns the server's copy.
            return await httpClientHelper.Add<TaxTypesView, TaxTypesView>("api/TaxTypes", taxTypesView, true);
        }

        public async Task<TaxTypesView> UpdateTaxTypes(TaxTypesView taxTypesView)
        {
            // The route id is read from taxTypesView.Id. A null view throws before any request.
            return await httpClientHelper.Update<TaxTypesView, TaxTypesView>($"api/TaxTypes/{taxTypesView.Id}", taxTypesView, true);
        }

        public async Task<TaxTypesView> DeleteTaxType(byte id)
        {
            // Removes by byte id and returns the reply typed as TaxTypesView.
            return await httpClientHelper.Delete<TaxTypesView>($"api/TaxTypes/{id}", true);
        }
    }
}
