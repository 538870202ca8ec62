/*
 * Manages services and service types through api/Service and api/Service/Types, using the same
 * pattern for both: list, add, update by the object's own Id, and delete by id. The alias makes
 * ServiceType here always mean the accounting view model, whatever other ServiceType the usings
 * bring in.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using ServiceType = global::EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/Service: the services a company sells or buys, and their types.
/// </summary>
public class ServiceService : IServiceService
{
    private readonly HttpClientHelper httpClientHelper;

    public ServiceService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<Service>> GetAllServices()
    {
        return await httpClientHelper.Get<IEnumerable<Service>>("api/Service", true);
    }

    public async Task AddService(Service newSetup)
    {
        // The created service the server returns is dropped, so a caller that needs its Id must
        // read the list again.
        await httpClientHelper.Add<Service, Service>("api/Service", newSetup, true);
    }

    public async Task<Service> UpdateService(Service newPolicy)
    {
        return await httpClientHelper.Update<Service, Service>($"api/Service/{newPolicy.Id}", newPolicy, true);
    }

    public async Task DeleteService(int id)
    {
        await httpClientHelper.Delete($"api/Service/{id}", true);
    }

    public async Task<IEnumerable<ServiceType>> GetAllServiceTypess()
    {
        return await httpClientHelper.Get<IEnumerable<ServiceType>>("api/Service/Types", true);
    }

    public async Task AddServiceType(ServiceType newSetup)
    {
        // As with AddService, the returned type is discarded.
        await httpClientHelper.Add<ServiceType, ServiceType>("api/Service/Types", newSetup, true);
    }

    public async Task<ServiceType> UpdateServiceType(ServiceType serviceType)
    {
        // The route takes serviceType.Id, so an unset Id of 0 would address api/Service/Types/0.
        return await httpClientHelper.Update<ServiceType, ServiceType>($"api/Service/Types/{serviceType.Id}", serviceType, true);
    }

    public async Task DeleteServiceType(int id)
    {
        await httpClientHelper.Delete($"api/Service/Types/{id}", true);
    }
}
