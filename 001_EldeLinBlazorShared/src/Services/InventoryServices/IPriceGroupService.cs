/*
 * Declares price group operations. GetPriceGroupByLocation takes no arguments, so callers do not
 * supply the location it uses.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IPriceGroupService
    {
        Task<IEnumerable<PriceGroups>> getPriceGroups();

        Task<PriceGroups> AddPriceGroupsAsync(PriceGroups newPriceGroup);

        Task<PriceGroups> GetPriceGroupByLocation();

        Task<PriceGroups> ChangePriceGroupAsync(PriceGroups newPriceGroup);

        Task DeletePriceGroupAsync(PriceGroups deletePriceGroup);

        /// <summary>
        /// Takes int ids and returns the fully qualified LocationDto from the ResponseDtos
        /// namespace.
        /// </summary>
        Task<global::EldeLin.Blazor.Shared.ViewModels.ResponseDtos.LocationDto> UpdateLocationPriceGroup(int locationId, int priceGroupId);
    }
}
