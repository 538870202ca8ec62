/*
 * One termination record of a tenant: the reason, a comment, when it was entered, and a
 * subscription status by id and name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantTerminationView
    {
        public int Id { get; set; }
        public string Comment { get; set; }
        public DateTime EntryDate { get; set; }
        public string SubscriptionStatus { get; set; }
        public byte SubscriptionStatusId { get; set; }
        public string TerminationReason { get; set; }
    }
}
