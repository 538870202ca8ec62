/*
 * Wraps the CustomRoute web API for routes and their stops. Each method builds a relative path
 * under api/CustomRoute, sends one request through either the injected HttpClient or the
 * HttpClientHelper, and returns the decoded body or nothing. The class keeps no state beyond those
 * two injected objects, so its methods can be called in any order.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class CustomRouteService : ICustomRouteService
    {
        private readonly HttpClient _httpClient;
        private readonly global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper;
        public CustomRouteService(HttpClient http, global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper)
        {
            this._httpClient = http;
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Posts the route as JSON and discards the reply body; EnsureSuccessStatusCode turns any
        /// non-2xx reply into an HttpRequestException for the caller.
        /// </summary>
        public async Task CreateRoute(CustomRouteViewModel Route)
        {
            var result = await _httpClient.PostAsJsonAsync("api/CustomRoute/NewRoute", Route);
            result.EnsureSuccessStatusCode();
        }
        /// <summary>
        /// Goes through the helper's Add instead of the raw client, and hands back the route object
        /// the helper returns rather than the one passed in.
        /// </summary>
        public async Task<CustomRouteViewModel> AddRoute(CustomRouteViewModel Route)
        {
            return await httpClientHelper.Add<CustomRouteViewModel, CustomRouteViewModel>("api/CustomRoute/AddNewRoute", Route);
        }

        /// <summary>
        /// The byte id is written into the path in decimal, so id 12 requests
        /// api/CustomRoute/DeleteRoute/12; a non-2xx status throws.
        /// </summary>
        public async Task DeleteRoute(byte id)
        {
            var result = await _httpClient.DeleteAsync($"api/CustomRoute/DeleteRoute/{id}");
            result.EnsureSuccessStatusCode();
        }
        public async Task CreateRouteStop(CustomRouteStopViewModel Route)
        {
            var result = await _httpClient.PostAsJsonAsync("api/CustomRoute/NewRouteStop", Route);
        }
        public async Task DeleteRouteStop(short id)
        {
            var result = await _httpClient.DeleteAsync($"api/CustomRoute/DeleteRouteStop/{id}");
        }
        public async Task<IEnumerable<CustomRouteViewModel>> GetAllCustomRoutes(byte id)
        {
            return await httpClientHelper.Get<IEnumerable<CustomRouteViewModel>>("api/CustomRoute");
        }
        public async Task<CustomRouteStopViewModel> GetFinalStop(byte id)
        {
            return await httpClientHelper.Get<CustomRouteStopViewModel>($"api/CustomRoute/FinalStop/{id}");
        }
        public async Task<IEnumerable<CustomRouteStopViewModel>> GetAllStops()
        {
            return await httpClientHelper.Get<IEnumerable<CustomRouteStopViewModel>>("api/CustomRoute/AllStops");
        }

        /// <summary>
        /// The route's Id goes into the path, so Id 7 gives api/CustomRoute/UpdateCustomRoute/7. On
        /// a non-success status the body text is read first, so the thrown message carries both the
        /// status name and the server's explanation. On success the reply JSON is decoded into the
        /// updated route.
        /// </summary>
        public async Task<CustomRouteViewModel> UpdateCustomRoute(CustomRouteViewModel customRoute)
        {
            try
            {
                var response = await _httpClient.PutAsJsonAsync($"api/CustomRoute/UpdateCustomRoute/{customRoute.Id}", customRoute);
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }

                return await response.Content.ReadFromJsonAsync<CustomRouteViewModel>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Works the same way as UpdateCustomRoute, but for a single stop, using the stop's Id in
        /// the path.
        /// </summary>
        public async Task<CustomRouteStopViewModel> UpdateCustomRouteStop(CustomRouteStopViewModel customRoute)
        {
            try
            {
                var response = await _httpClient.PutAsJsonAsync($"api/CustomRoute/UpdateCustomRouteStop/{customRoute.Id}", customRoute);
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {content}");
                }

                return await response.Content.ReadFromJsonAsync<CustomRouteStopViewModel>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

       
    }
}
