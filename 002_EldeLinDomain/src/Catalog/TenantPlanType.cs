/*
 * Lookup for a subscription plan, with its name in two languages and an integer grace period; it
 * links the tenants on the plan and, through TenantPlanTypesModule, its module codes.
 */
namespace EldeLin.Domain.Catalog;

public class TenantPlanType
{
    public byte ID { get; set; }
    public string Name { get; set; } = string.Empty;
    public string ForeignName { get; set; } = string.Empty;
    public int GracePeriod { get; set; }

    // Navigation properties
    public ICollection<Tenant> Tenants { get; set; } = new List<Tenant>();
    public ICollection<TenantPlanTypesModule> TenantPlanTypesModules { get; set; } = new List<TenantPlanTypesModule>();
}
