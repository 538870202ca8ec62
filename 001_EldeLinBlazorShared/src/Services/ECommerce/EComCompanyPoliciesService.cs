using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    /// <summary>
    /// Reads and saves the online shop's company policies as one whole set.
    /// </summary>
    public class EComCompanyPoliciesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCompanyPoliciesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<EComCompanyPoliciesView>> GetCompanyPolicies()
        {
            IEnumerable<EComCompanyPoliciesView> EComCompanyPolicies = await httpClientHelper.Get<IEnumerable<EComCompanyPoliciesView>>($"api/EComCompanyPolicies", true);
            return EComCompanyPolicies;
        }
        public async Task<IEnumerable<EComCompanyPoliciesView>> UpdateCompanyPolicies(IEnumerable<EComCompanyPoliciesView> EComCompanyPolicies)
        {
            // All policies go in a single request, and the set the server returns is passed back
            // to the caller.
            IEnumerable<EComCompanyPoliciesView> EComCompanyPolicie = await httpClientHelper.Update<IEnumerable<EComCompanyPoliciesView>, IEnumerable<EComCompanyPoliciesView>>("api/EComCompanyPolicies", EComCompanyPolicies, true);
            return EComCompanyPolicie;
        }
    }
}
