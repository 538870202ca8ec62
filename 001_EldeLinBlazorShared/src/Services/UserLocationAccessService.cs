/*
 * Implements IUserLocationAccessService over HttpClientHelper. Reads return a given user's
 * locations, the signed-in user's own list, or one access record by its short id. Writes set the
 * default location, and add or remove access. Removal goes through Update to a Remove route with
 * the full view in the body rather than through Delete, so the server receives the whole record
 * instead of an id.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/UserLocationAccess: the locations each user may work in, and their default
    /// one.
    /// </summary>
    public class UserLocationAccessService : IUserLocationAccessService
    {
        private readonly HttpClientHelper httpClientHelper;

        public UserLocationAccessService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<UserLocationAccessView>> GetLocationsByUserId(int userId)
        {
            // Takes an int user id in the route, unlike the short location ids used below.
            return await httpClientHelper.Get<IEnumerable<UserLocationAccessView>>($"api/UserLocationAccess/User/{userId}", true);
        }

        /// <summary>
        /// The signed-in user's locations; with justWithInventory only those that hold stock.
        /// </summary>
        public async Task<IEnumerable<UserLocationAccessView>> GetUserLocations(bool justWithInventory = false)
        {
            // The flag is always in the query, as justWithInventory=False by default.
            return await httpClientHelper.Get<IEnumerable<UserLocationAccessView>>($"api/UserLocationAccess?justWithInventory={justWithInventory}", true);
        }

        public async Task<UserLocationAccessView> GetLocationById(short LocationAccessId)
        {
            return await httpClientHelper.Get<UserLocationAccessView>($"api/UserLocationAccess/{LocationAccessId}", true);
        }

        public async Task<UserLocationAccessView> UpdateDefaultLocation(UserLocationAccessView location)
        {
            // UpdateDefaultLocation sends the whole view in the body. SetDefaultLocation below
            // sends only the location id in the route.
            return await httpClientHelper.Update<UserLocationAccessView, UserLocationAccessView>("api/UserLocationAccess/Default", location, true);
        }

        /// <summary>
        /// Makes the location the signed-in user's default.
        /// </summary>
        public async Task<UserLocationAccessView> SetDefaultLocation(short locationId)
        {
            // Only the URL is passed, and the updated access record comes back.
            return await httpClientHelper.Update<UserLocationAccessView>($"api/UserLocationAccess/SetDefault/{locationId}", true);
        }

        public async Task<UserLocationAccessView> AddUserLocatioin(UserLocationAccessView userLocationAccessView)
        {
            // Adds access by posting the full view and returns the stored record.
            return await httpClientHelper.Add<UserLocationAccessView, UserLocationAccessView>("api/UserLocationAccess", userLocationAccessView, true);
        }

        public async Task<UserLocationAccessView> DeleteUserLocatioin(UserLocationAccessView userLocationAccessView)
        {
            // Sends the full view to Remove with Update, and the reply is the record as the server
            // returns it.
            return await httpClientHelper.Update<UserLocationAccessView, UserLocationAccessView>("api/UserLocationAccess/Remove", userLocationAccessView, true);
        }
    }
}
