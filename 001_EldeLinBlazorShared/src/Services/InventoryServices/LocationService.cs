/*
 * Gives client-side access to location endpoints and related lookups: companies, location types,
 * shipment methods, report lists and location create, update and delete. Requests go either
 * straight through the injected HttpClient or through HttpClientHelper. The public locations list
 * is the one piece of shared state: GetLocations replaces it with the server's list, and
 * CreateLocation calls GetLocations after a successful post so the cached list includes the new
 * entry. The hand-written lookup methods share one pattern: reject a non-success status with the
 * body text, map 204 to an empty sequence, and otherwise decode JSON.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Net;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class LocationService : ILocationService
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Cached location list, empty until GetLocations runs. It is reassigned as a whole rather
        /// than edited, so callers still holding the old list reference do not see the refresh.
        /// </summary>
        public List<LocationViewModel> locations { get; set; } = new();
        private readonly global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper;
        public LocationService(HttpClient http,global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper)
        {
            this._httpClient = http;
            this.httpClientHelper = httpClientHelper;
        }
        /// <summary>
        /// The order matters here: EnsureSuccessStatusCode throws before the refresh, so a failed
        /// create leaves locations unchanged.
        /// </summary>
        public async Task CreateLocation(LocationViewModel location)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Location/NewLocation", location);
            response.EnsureSuccessStatusCode();
            await GetLocations();
        }
        
        public async Task<bool> DeleteLocation(short id)
        {
            return await httpClientHelper.Delete<bool>($"api/Location/DeleteLocation/{id}");
        }
        /// <summary>
        /// The location id is passed as the locationid query value, so id 3 gives
        /// api/DocumentTypes/AllReports?locationid=3.
        /// </summary>
        public async Task<IEnumerable<DocumentHeaderForReportsViewModel>> getAllReports(short id)
        {
            return await httpClientHelper.Get<IEnumerable<DocumentHeaderForReportsViewModel>>($"api/DocumentTypes/AllReports?locationid={id}");
        }

        public async Task<IEnumerable<DocumentGroupViewModel>> getDocumentsReports(short id)
        {
          return await httpClientHelper.Get<IEnumerable<DocumentGroupViewModel>>($"api/DocumentTypes/DocumentTypes?locationid={id}");
        }
        public async Task<IEnumerable<CompanyDto>> GetAllCompanies()
        {
            try
            {
                var response = await _httpClient.GetAsync("api/Company");
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }
                // A 204 reply counts as a success status, so it passes the check above. It is
                // caught here because an empty body cannot be parsed as JSON, and callers get an
                // empty sequence instead of an error.
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return Enumerable.Empty<CompanyDto>();
                }
                return await response.Content.ReadFromJsonAsync<IEnumerable<CompanyDto>>();
            }
            catch (Exception ex)
            {
                // Any failure, including the status exception built above and JSON errors, reaches
                // the caller as a new plain Exception that holds only the original message.
                throw new Exception(ex.Message);
            }
        }

        public async Task<IEnumerable<LocationViewModel>> GetAllLocationsOfThisCompany(byte id)
        {

            var result = await _httpClient.GetAsync("api/Location");
            return await result.Content.ReadFromJsonAsync<IEnumerable<LocationViewModel>>();
        }
        public async Task<IEnumerable<LocationViewModel>> GetLocationsForInventory(byte id)
        {
            var result = await _httpClient.GetAsync("api/Location/LocationsForPurchaces");
            return await result.Content.ReadFromJsonAsync<IEnumerable<LocationViewModel>>();
        }
        public async Task<IEnumerable<LocationTypeDto>> GetAllLocationTypes()
        {
            try
            {
                var response = await _httpClient.GetAsync("api/Location/Locations/Types");
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return Enumerable.Empty<LocationTypeDto>();
                }
                return await response.Content.ReadFromJsonAsync<IEnumerable<LocationTypeDto>>();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// skip and take go into the query unchanged for paging on the server, so skip 20 and take
        /// 10 request ...ShipmentMethods?skip=20&amp;take=10. A 204 page comes back as an empty
        /// sequence.
        /// </summary>
        public async Task<IEnumerable<ShipmentMethodDto>> GetShipmentMethods(int skip, int take)
        {
            try
            {
                var response = await _httpClient.GetAsync($"api/Location/Locations/ShipmentMethods?skip={skip}&take={take}");
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return Enumerable.Empty<ShipmentMethodDto>();
                }
                return await response.Content.ReadFromJsonAsync<IEnumerable<ShipmentMethodDto>>();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// GetFromJsonAsync throws on a non-success status; in that case the assignment is not
        /// reached and locations keeps its previous contents.
        /// </summary>
        public async Task GetLocations()
        {
           var result = await _httpClient.GetFromJsonAsync<List<LocationViewModel>>("api/Location/Locations");
            locations = result;
        }

        /// <summary>
        /// Sends the same request as GetLocations, but returns the list to the caller without
        /// touching the cached locations property.
        /// </summary>
        public async Task<List<LocationViewModel>> GetCompanyLocations()
        {
            try
            {
                return await _httpClient.GetFromJsonAsync<List<LocationViewModel>>("api/Location/Locations");
            }
            catch
            {
                throw;
            }
        }
        public async Task<LocationViewModel> GetSingleLocation(short id)
        {
            return await
                _httpClient
                .GetFromJsonAsync<LocationViewModel>($"api/Location/Locations/{id}");
        }

        /// <summary>
        /// Reads the same endpoint as GetLocations but with the status and 204 handling of the
        /// lookup methods above, so an empty reply yields an empty sequence rather than a parse
        /// error.
        /// </summary>
        public async Task<IEnumerable<LocationViewModel>> ReturnLocations()
        {
            try
            {
                var response = await _httpClient.GetAsync("api/Location/Locations");
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return Enumerable.Empty<LocationViewModel>();
                }
                return await response.Content.ReadFromJsonAsync<IEnumerable<LocationViewModel>>();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// The location's Id forms the last path segment, so Id 15 targets
        /// api/Location/UpdateLocation/15. The helper's result is returned as the updated location.
        /// </summary>
        public async Task<LocationViewModel> UpdateLocation(LocationViewModel Location)
        {
            return await httpClientHelper.Update<LocationViewModel, LocationViewModel>($"api/Location/UpdateLocation/{Location.Id}", Location);
        }

        public async Task<IEnumerable<LocationViewModel>> ReturnShopLocations()
        {
            return await httpClientHelper.Get<List<LocationViewModel>>("api/Locations/Shops");
        }

        public async Task<IEnumerable<LocationViewModel>> ReturnECommerceLocations()
        {
            return await httpClientHelper.Get<List<LocationViewModel>>("api/Locations/ECommerce");
        }
    }

}
