/*
 * Client-side wrapper for the location endpoints of the web API, returning location view models to
 * callers. Some reads go through the shared HttpClientHelper, while others call HttpClient
 * directly and handle status codes themselves. In those direct reads a 204 reply yields an empty
 * list or null, and any other non-success reply becomes an exception carrying the status and the
 * response body. The add, update and delete calls read the reply body as a LocationsView without
 * checking the status first. Both dependencies are injected and held for the instance's lifetime,
 * and no other state is kept.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
    public class LocationsService : ILocationsService
    {

        private readonly HttpClient httpClient;
        private readonly HttpClientHelper httpClientHelper;


        public LocationsService(HttpClient httpClient, HttpClientHelper httpClientHelper)
        {
            this.httpClient = httpClient;
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<LocationsView>> GetAllLocations()
        {
            try
            {
     
                return await httpClientHelper.Get<IEnumerable<LocationsView>>("api/Locations/All", true);
            }
            catch
            {


                throw;

            }
        }

        public async Task<IEnumerable<LocationsView>> GetLocations()
        {
            try
            {
                // This path reads the raw response rather than using the helper, so it can tell a
                // 204 apart from a reply with a body.
                var response = await httpClient.GetAsync("api/Locations");

                if (response.IsSuccessStatusCode)
                {
                    // A 204 counts as success but carries no body, so it is answered with an empty
                    // sequence instead of being deserialized.
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        return Enumerable.Empty<LocationsView>();
                    }
                    return await response.Content.ReadFromJsonAsync<IEnumerable<LocationsView>>();
                }
                // The body of the failed reply is read as text so that the server's message ends
                // up in the exception.
                var message = await response.Content.ReadAsStringAsync();

                throw new Exception($"Http status code: {response.StatusCode} message: {message}");
            }
            catch (Exception e)
            {
                // Every failure, including the status exception above and any transport error,
                // reaches callers as a plain Exception holding only the original message; the
                // original exception type is not kept.
                throw new Exception(e.Message);
            }
        }

        public async Task<PagedList<LocationsView>> GetLocationsV2(PaginationParams paginationParams)
        {
            try
            {
                // A null SearchString is sent as empty, and the value is escaped so reserved
                // characters stay inside the parameter; for example "a&b" goes out as "a%26b"
                // rather than starting a new query value.
                return await httpClientHelper.Get<PagedList<LocationsView>>($"api/Locations/V2?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
                 }
            catch
            {
                throw;
            }
        }

        public async Task<IEnumerable<LocationsTypesView>> GetLocationsTypes()
        {
            try
            {
                var response = await httpClient.GetAsync("api/Locations/LocationsTypes");

                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        return Enumerable.Empty<LocationsTypesView>();
                    }
                    return await response.Content.ReadFromJsonAsync<IEnumerable<LocationsTypesView>>();
                }
                var message = await response.Content.ReadAsStringAsync();


                throw new Exception($"Http status code: {response.StatusCode} message: {message}");
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// The id is a byte, so only locations numbered 0 through 255 can be requested.
        /// </summary>
        public async Task<LocationsView> GetLocation(byte id)
        {
            try
            {
                var response = await httpClient.GetAsync($"api/Locations/{id}");

                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        // For a single-item read a 204 gives null, so callers must check for it.
                        return null;
                    }
                    return await response.Content.ReadFromJsonAsync<LocationsView>();
                }
                var message = await response.Content.ReadAsStringAsync();


                throw new Exception($"Http status code: {response.StatusCode} message: {message}");

            }
            catch (Exception)
            {

                // Unlike GetLocations, exceptions are rethrown unchanged, so their type and stack
                // trace are kept.
                throw;
            }
        }

        public async Task<IEnumerable<LocationsView>> GetCompanyLocations(byte companyId)
        {
            try
            {
                var response = await httpClient.GetAsync($"api/Locations/GetCompanyLocations/{companyId}");

                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.NoContent)
                    {
                        // Here a 204 yields null rather than an empty sequence, so callers need a
                        // null check before enumerating the result.
                        return null;
                    }
                    return await response.Content.ReadFromJsonAsync<IEnumerable<LocationsView>>();
                }
                var message = await response.Content.ReadAsStringAsync();


                throw new Exception($"Http status code: {response.StatusCode} message: {message}");

            }
            catch (Exception)
            {

                throw;
            }
        }


        public async Task<PagedList<LocationsView>> GetCompanyLocationsV2(byte companyId, PaginationParams  paginationParams)
        {
            try
            {
                // The query is built the same way as in GetLocationsV2, with the company id added
                // as a path segment ahead of the query.
                return await httpClientHelper.Get<PagedList<LocationsView>>($"api/Locations/GetCompanyLocations/V2/{companyId}?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);

             
            }
            catch (Exception)
            {

                throw;
            }
        }


        public async Task<LocationsView> AddLocation(LocationsView locationsView)
        {
            try
            {
                // The response status is not checked; the body is deserialized as a LocationsView
                // whatever the reply code.
                return await (await httpClient.PostAsJsonAsync("/api/Locations", locationsView)).Content.ReadFromJsonAsync<LocationsView>();
            }
            catch (Exception)
            {

                throw;
            }
        }



        public async Task<LocationsView> UpdateLocation(LocationsView locationsView)
        {
            try
            {
                // The route id is taken from the view itself, so the view must carry the id of the
                // location being updated.
                return await (await httpClient.PutAsJsonAsync($"api/Locations/{locationsView.Id}", locationsView)).Content.ReadFromJsonAsync<LocationsView>();
            }
            catch (Exception)
            {

                throw;
            }

        }


        public async Task<LocationsView> DeleteLocation(byte id)
        {
            // There is no try block here, so exceptions from sending the request or reading the
            // body reach the caller directly. The reply body is read as a LocationsView.
            return await (await httpClient.DeleteAsync($"api/Locations/{id}")).Content
                .ReadFromJsonAsync<LocationsView>();
        }
    }
}
