/*
 * Writes release-note entries through HttpClientHelper. NewVersion adds one, UpdateVersion puts to
 * the entry's own id taken from the view, and DeleteVersion removes by id without reading any
 * reply. The class has no read method.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Version: the release notes shown to users.
    /// </summary>
    public class VersionService
    {
        private readonly HttpClientHelper httpClientHelper;

        public VersionService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<VersionView> NewVersion(VersionView version)
        {
            return await httpClientHelper.Add<VersionView, VersionView>("api/Version", version, true);
        }

        public async Task<VersionView> UpdateVersion(VersionView version)
        {
            // A null version throws when Id is read, before any request.
            return await httpClientHelper.Update<VersionView, VersionView>($"api/Version/{version.Id}", version, true);
        }

        public async Task DeleteVersion(int Id)
        {
            await httpClientHelper.Delete($"api/Version/{Id}", true);
        }
    }
}
