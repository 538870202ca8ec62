/*
 * Client for POS permissions: a paged, searchable list of all permissions, the current user's
 * permissions as a string-to-string map, and an update for one permission. All three go through
 * HttpClientHelper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.Services.POSServices
{ 
    public class PosPermissionService
    {
        private readonly HttpClientHelper httpClientHelper;
        public PosPermissionService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<PagedList<PosPermissionView>> GetPermissions(PaginationParams paginationParams)
        {
            // A null SearchString is sent as an empty value and the text is escaped. Page 2 of
            // size 20 searching "void" gives ?SearchString=void&PageNumber=2&PageSize=20.
            return await httpClientHelper.Get<PagedList<PosPermissionView>>($"api/PosPermission?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }
        public async Task<Dictionary<string, string>> GetUserPermissions()
        {
            return await httpClientHelper.Get<Dictionary<string, string>>($"api/PosPermission/User" , true);
        }
        public async Task<PosPermissionView> UpdatePermission(PosPermissionView posPermission)
        {
            return await httpClientHelper.Update<PosPermissionView, PosPermissionView>("api/PosPermission", posPermission, true);
        }

    }
}
