/*
 * Reads and saves the company policy set as one collection against the single route
 * api/EComCompanyPolicies, using HttpClientHelper.Get to load it and HttpClientHelper.Update to
 * save it.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComCompanyPoliciesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCompanyPoliciesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<EComCompanyPoliciesView>> GetCompanyPolicies()
        {
            return await httpClientHelper.Get<IEnumerable<EComCompanyPoliciesView>>($"api/EComCompanyPolicies", true);
        }
        /// <summary>
        /// The whole collection is sent in one call, and the collection the helper returns is
        /// passed back as is.
        /// </summary>
        public async Task<IEnumerable<EComCompanyPoliciesView>> UpdateCompanyPolicies(IEnumerable<EComCompanyPoliciesView> EComCompanyPolicies)
        {
            return await httpClientHelper.Update<IEnumerable<EComCompanyPoliciesView>, IEnumerable<EComCompanyPoliciesView>>("api/EComCompanyPolicies", EComCompanyPolicies, true);
        }
    }
}
