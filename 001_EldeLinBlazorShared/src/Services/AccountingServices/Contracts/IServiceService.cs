/*
 * Declares asynchronous create, list, update and delete operations for services and service types.
 * The ServiceType references use a global:: qualified path, which binds them to the
 * ViewModels.Accounting type even if another ServiceType name is in scope. Add and delete return a
 * bare Task.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices.Contracts
{
    public interface IServiceService
    {
        Task AddService(Service newSetup);
        Task AddServiceType(global::EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType newSetup);
        Task DeleteService(int id);
        Task DeleteServiceType(int id);
        Task<IEnumerable<Service>> GetAllServices();
        Task<IEnumerable<global::EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType>> GetAllServiceTypess();
        Task<Service> UpdateService(Service newPolicy);
        Task<global::EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType> UpdateServiceType(global::EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType serviceType);
    }
}
