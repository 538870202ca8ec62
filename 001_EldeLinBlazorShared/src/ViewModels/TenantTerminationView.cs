using EldeLin.Domain.Catalog;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantTerminationView
    {
        public DateTime EntryDate { get; set; }
        public SubscriptionStatus SubscriptionStatus { get; set; }
        public int SubscriptionStatusId { get; set; }
    }
}
