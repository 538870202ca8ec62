/*
 * Manages POS roles: a paged, searchable role list plus create, update and delete. Each is a
 * single HttpClientHelper call that returns a role view.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosRoleService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosRoleService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<PagedList<PosRoleView>> GetRoles(PaginationParams paginationParams)
        {
            // Uses the same query shape as the permission list. A null SearchString is sent empty
            // and the text is escaped, giving for example ?SearchString=&PageNumber=1&PageSize=10.
            return await httpClientHelper.Get<PagedList<PosRoleView>>($"api/PosRole?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }
        public async Task<PosRoleView> UpdateRole(PosRoleView posRole)
        {
            return await httpClientHelper.Update<PosRoleView, PosRoleView>("api/PosRole", posRole, true);
        }
        public async Task<PosRoleView> CreateRole(PosRoleView posRole)
        {
            return await httpClientHelper.Add<PosRoleView, PosRoleView>("api/PosRole", posRole, true);
        }
        /// <summary>
        /// Sends the id in the path and still expects a role view in the reply.
        /// </summary>
        public async Task<PosRoleView> DeleteRole(int Id)
        {
            return await httpClientHelper.Delete<PosRoleView>($"api/PosRole/{Id}", true);
        }
    }
}
