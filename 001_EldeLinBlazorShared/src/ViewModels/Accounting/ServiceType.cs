/*
 * Holds a service type's id and name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ServiceType
    {
        public int Id { get; set; }
        public string ServiceTypeName { get; set; }
    }
}
