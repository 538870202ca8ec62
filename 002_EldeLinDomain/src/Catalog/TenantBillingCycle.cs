/*
 * Lookup for a billing cycle, with its length in days and its name in two languages; tenants refer
 * to it by BillingCycleId.
 */
namespace EldeLin.Domain.Catalog;

public class TenantBillingCycle
{
    public byte ID { get; set; }
    public int NoOfDays { get; set; }
    public string Name { get; set; } = string.Empty;
    public string ForeignName { get; set; } = string.Empty;

    public ICollection<Tenant> Tenants { get; set; } = new List<Tenant>();
}
