/*
 * Declares route and route-stop operations, with routes keyed by byte ids and stops by short ids;
 * each update returns its view model.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface ICustomRouteService
    {
        /// <summary>
        /// CreateRoute returns no value, while AddRoute returns a CustomRouteViewModel, so callers
        /// that need a route back must use AddRoute.
        /// </summary>
        Task CreateRoute(CustomRouteViewModel Route);

        Task<CustomRouteViewModel> AddRoute(CustomRouteViewModel Route);

        Task DeleteRoute(byte id);

        Task CreateRouteStop(CustomRouteStopViewModel Route);

        Task DeleteRouteStop(short id);

        Task<IEnumerable<CustomRouteViewModel>> GetAllCustomRoutes(byte id);

        Task<CustomRouteViewModel> UpdateCustomRoute(CustomRouteViewModel customRoute);

        Task<CustomRouteStopViewModel> UpdateCustomRouteStop(CustomRouteStopViewModel customRoute);

        Task<IEnumerable<CustomRouteStopViewModel>> GetAllStops();

        Task<CustomRouteStopViewModel> GetFinalStop(byte id);
    }
}
