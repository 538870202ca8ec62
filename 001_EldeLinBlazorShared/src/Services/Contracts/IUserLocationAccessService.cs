/*
 * Declares asynchronous operations on user location access records. Lists come by int userId or
 * from the parameterless-by-default GetUserLocations. Single records are read by short id, a
 * default location can be set or updated, and access records are added or removed.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IUserLocationAccessService
    {
        Task<IEnumerable<UserLocationAccessView>> GetLocationsByUserId(int userId);
        Task<UserLocationAccessView> UpdateDefaultLocation(UserLocationAccessView location);
        /// <summary>
        /// SetDefaultLocation takes only a short locationId, while UpdateDefaultLocation takes a
        /// whole UserLocationAccessView.
        /// </summary>
        Task<UserLocationAccessView> SetDefaultLocation(short locationId);
        Task<UserLocationAccessView> GetLocationById(short LocationAccessId);
        /// <summary>
        /// justWithInventory defaults to false, so a call without it lists every location of the
        /// user.
        /// </summary>
        Task<IEnumerable<UserLocationAccessView>> GetUserLocations(bool justWithInventory= false);
        Task<UserLocationAccessView> AddUserLocatioin(UserLocationAccessView userLocationAccessView);
        /// <summary>
        /// Removal takes the whole view rather than an id and returns a UserLocationAccessView.
        /// </summary>
        Task<UserLocationAccessView> DeleteUserLocatioin(UserLocationAccessView userLocationAccessView);
    }
}
