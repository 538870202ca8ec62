using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Taxes: the company's taxes.
    /// </summary>
    public class TaxesService : ITaxesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public TaxesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<TaxesView>> GetTaxes()
        {
            return await httpClientHelper.Get<IEnumerable<TaxesView>>("api/Taxes", true);
        }

        /// <summary>
        /// A null company gives the active company's taxes.
        /// </summary>
        public async Task<IEnumerable<TaxesView>> GetTaxesForCompany(byte? CompanyId)
        {
            return await httpClientHelper.Get<IEnumerable<TaxesView>>($"api/Taxes/Company?CompanyId={CompanyId}", true);
        }

        public async Task<TaxesView> AddTax(TaxesView taxes)
        {
            return await httpClientHelper.Add<TaxesView, TaxesView>("api/Taxes", taxes, true);
        }

        /// <summary>
        /// Adds the tax to the company given, for example from the set-up wizard; a null id is the
        /// active company.
        /// </summary>
        public async Task<TaxesView> AddTax(TaxesView taxes, byte? Id)
        {
            return await httpClientHelper.Add<TaxesView, TaxesView>($"api/Taxes?CompanyId={Id}", taxes, true);
        }

        public async Task<TaxesView> UpdateTax(TaxesView taxes)
        {
            return await httpClientHelper.Update<TaxesView, TaxesView>($"api/Taxes/{taxes.Id}", taxes, true);
        }

        public async Task DeleteTax(byte id)
        {
            await httpClientHelper.Delete($"api/Taxes/{id}", true);
        }
    }
}
