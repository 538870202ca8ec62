/*
 * Wraps the client-area web API and a few related endpoints in typed async calls. Each method
 * makes one request through the injected HttpClientHelper and returns the result typed as the
 * helper's generic argument. Reads go through Get, the refund request through Add, and status and
 * tenant changes through Update. Every call passes true as the helper's last argument. No state is
 * kept beyond the helper, so the calls can be made in any order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared;

namespace EldeLin.Blazor.Shared.Services
{
    public class ClientAreaService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public ClientAreaService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<TenantMinimalView> GetTenantDetails()
        {
            return await httpClientHelper.Get<TenantMinimalView>("api/ClientArea", true);
        }
        public async Task<List<TenantTerminationReasonView>> GetTerminationReasons()
        {
            return await httpClientHelper.Get<List<TenantTerminationReasonView>>("api/ClientArea/TerminationReasons", true);
        }
        public async Task<List<TenantView>> GetAllTenants(PaginationParams paginationParams)
        {
            return await httpClientHelper.Get<List<TenantView>>("api/ClientArea/Tenants", true);
        }
        public async Task<List<SubscriptionStatusView>> GetSubscriptionStatusus()
        {
            return await httpClientHelper.Get<List<SubscriptionStatusView>>("api/ClientArea/SubscriptionStatusus", true);
        }
        public async Task<PagedList<TenantView>> GetAllTenantsPaged(PaginationParams paginationParams)
        {
            // The search text is escaped. A null SearchString becomes an empty
            // parameter, e.g. "SearchString=&PageNumber=1&PageSize=10".
            return await httpClientHelper.Get<PagedList<TenantView>>($"api/ClientArea/TenantsPaged?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }
        /// <summary>
        /// ID fills the last path segment, e.g. ID 7 requests api/ClientArea/7.
        /// </summary>
        public async Task<TenantView> GetTenant(int ID)
        {
            return await httpClientHelper.Get<TenantView>($"api/ClientArea/{ID}", true);
        }

        /// <summary>
        /// Posts to the Email controller rather than ClientArea, with object as the response type,
        /// so the caller gets an untyped result.
        /// </summary>
        public async Task<object> AddRefundReqquest(TenantMinimalView TenantMinimalData)
        {
            return await httpClientHelper.Add<TenantMinimalView, object>("api/Email/Refund", TenantMinimalData, true);
        }
        /// <summary>
        /// Here Update's type arguments put the response first and the request second.
        /// TenantTerminationData is sent and a TenantView comes back, which is the reverse of the
        /// order used with Add.
        /// </summary>
        public async Task<TenantView> UpdateRefundRequest(TenantTerminationView TenantTerminationData)
        {
            return await httpClientHelper.Update<TenantView, TenantTerminationView>("api/ClientArea/updateTenantStatus", TenantTerminationData, true);
        }

        /// <summary>
        /// Uses the Wizard controller's route, not ClientArea; the same TenantView type is both
        /// sent and returned.
        /// </summary>
        public async Task<TenantView> UpdateTenant(TenantView TenantInfo)
        {
            return await httpClientHelper.Update<TenantView, TenantView>("api/Wizard/UpdateTenant", TenantInfo, true);

        }
    }
}
