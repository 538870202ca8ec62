/*
 * Declares asynchronous location operations. It offers plain and paged listings, where the V2
 * methods take PaginationParams and return a PagedList. It also lists location types, lists by
 * byte company id, and reads, adds, updates and deletes single locations keyed by byte id.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ILocationsService
    {
        Task<IEnumerable<LocationsView>> GetAllLocations();
        Task<IEnumerable<LocationsView>> GetLocations();
        Task<IEnumerable<LocationsTypesView>> GetLocationsTypes();
        Task<LocationsView> GetLocation(byte id);
        Task<IEnumerable<LocationsView>> GetCompanyLocations(byte companyId);
        /// <summary>
        /// Combines the company filter with paging; callers supply both the byte companyId and the
        /// PaginationParams.
        /// </summary>
        Task<PagedList<LocationsView>> GetCompanyLocationsV2(byte companyId, PaginationParams paginationParams);
        Task<LocationsView> AddLocation(LocationsView locationsView);
        Task<LocationsView> UpdateLocation(LocationsView locationsView);
        /// <summary>
        /// DeleteLocation returns a LocationsView rather than a bare Task.
        /// </summary>
        Task<LocationsView> DeleteLocation(byte id);
        Task<PagedList<LocationsView>> GetLocationsV2(PaginationParams paginationParams);
    }
}
