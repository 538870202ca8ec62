/*
 * Records one tenant termination with its entry date, reason, resulting subscription status and
 * optional public and internal comments; TenantId, TerminationReasonId and SubscriptionStatusId
 * match the ids of the three navigations.
 */
namespace EldeLin.Domain.Catalog;

public class TenantTermination
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public byte TerminationReasonId { get; set; }
    public byte SubscriptionStatusId { get; set; }
    public DateTime EntryDate { get; set; }
    public string? Comment { get; set; }
    public string? InternalComment { get; set; }

    //Navigation properties
    public virtual Tenant Tenant { get; set; }
    public virtual SubscriptionStatus SubscriptionStatus { get; set; }
    public virtual TenantTerminationReason TenantTerminationReason { get; set; }
}
