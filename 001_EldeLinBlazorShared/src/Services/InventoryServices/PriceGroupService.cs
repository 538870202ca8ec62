/*
 * Maintains price groups for the Blazor client and assigns them to locations, with one
 * HttpClientHelper request per method and nothing cached. Groups are listed, added, changed and
 * deleted by their Id. UpdateLocationPriceGroup links a location to a group without sending any
 * body.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Client for api/PriceGroup: the price groups and which one each location sells at.
    /// </summary>
    public class PriceGroupService : IPriceGroupService
    {
        private readonly HttpClientHelper httpClientHelper;

        public PriceGroupService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<PriceGroups>> getPriceGroups()
        {
            return await httpClientHelper.Get<IEnumerable<PriceGroups>>("api/PriceGroup", true);
        }

        public async Task<PriceGroups> AddPriceGroupsAsync(PriceGroups newPriceGroup)
        {
            return await httpClientHelper.Add<PriceGroups, PriceGroups>("api/PriceGroup", newPriceGroup, true);
        }

        /// <summary>
        /// The price group of the location the user works in.
        /// </summary>
        public async Task<PriceGroups> GetPriceGroupByLocation()
        {
            return await httpClientHelper.Get<PriceGroups>("api/PriceGroup/ByLocation", true);
        }

        public async Task<PriceGroups> ChangePriceGroupAsync(PriceGroups newPriceGroup)
        {
            // The route uses newPriceGroup.Id, so the group passed in must already have its Id
            // set.
            return await httpClientHelper.Update<PriceGroups, PriceGroups>($"api/PriceGroup/{newPriceGroup.Id}", newPriceGroup, true);
        }

        public async Task DeletePriceGroupAsync(PriceGroups deletePriceGroup)
        {
            // Only the Id of the passed group is used; its other fields play no part in the
            // request.
            await httpClientHelper.Delete($"api/PriceGroup/{deletePriceGroup.Id}", true);
        }

        public async Task<global::EldeLin.Blazor.Shared.ViewModels.ResponseDtos.LocationDto> UpdateLocationPriceGroup(int locationId, int priceGroupId)
        {
            // Update is called with no body. Both ids travel in the URL: the location in the path
            // and the group in the query string. For example, location 4 and group 2 give
            // api/PriceGroup/Location/4?priceGroupId=2, and the result is read back as a
            // LocationDto.
            return await httpClientHelper.Update<global::EldeLin.Blazor.Shared.ViewModels.ResponseDtos.LocationDto>($"api/PriceGroup/Location/{locationId}?priceGroupId={priceGroupId}", true);
        }
    }
}
