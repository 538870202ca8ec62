/*
 * Lookup row naming a subscription status; TenantTermination rows refer to it through their byte
 * SubscriptionStatusId.
 */
namespace EldeLin.Domain.Catalog;

public class SubscriptionStatus
{
    public byte Id { get; set; }
    public string SubscriptionStatusName { get; set; } = string.Empty;

    public ICollection<TenantTermination> TenantTerminations { get; set; } = new List<TenantTermination>();
}
