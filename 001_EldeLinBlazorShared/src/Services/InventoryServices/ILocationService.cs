/*
 * Declares location operations. A settable locations list is paired with GetLocations, which
 * returns no value, and with the Return… members, which hand back location lists directly. Other
 * members cover companies, location types, document report lists and shipment methods.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface ILocationService
    {
        List<LocationViewModel> locations { get; set; }

        Task GetLocations();

        Task<LocationViewModel> GetSingleLocation(short id);

        /// <summary>
        /// Unlike CreateLocation, which returns no value, DeleteLocation reports its outcome as a
        /// bool.
        /// </summary>
        Task<bool> DeleteLocation(short id);

        Task CreateLocation(LocationViewModel location);

        Task<LocationViewModel> UpdateLocation(LocationViewModel Location);

        Task<IEnumerable<LocationViewModel>> ReturnLocations();

        Task<IEnumerable<LocationViewModel>> ReturnShopLocations();

        Task<IEnumerable<LocationViewModel>> ReturnECommerceLocations();

        Task<IEnumerable<LocationTypeDto>> GetAllLocationTypes();

        Task<IEnumerable<LocationViewModel>> GetAllLocationsOfThisCompany(byte id);

        Task<IEnumerable<CompanyDto>> GetAllCompanies();

        Task<IEnumerable<DocumentGroupViewModel>> getDocumentsReports(short id);

        Task<IEnumerable<LocationViewModel>> GetLocationsForInventory(byte id);

        /// <summary>
        /// skip and take page the results: with take 10, the third page is requested with skip 20.
        /// </summary>
        Task<IEnumerable<ShipmentMethodDto>> GetShipmentMethods(int skip, int take);

        Task<IEnumerable<DocumentHeaderForReportsViewModel>> getAllReports(short id);
        Task<List<LocationViewModel>> GetCompanyLocations();
    }
}
