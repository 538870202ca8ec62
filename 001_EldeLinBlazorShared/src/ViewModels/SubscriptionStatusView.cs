/*
 * Pairs a subscription status id with its display name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SubscriptionStatusView
    {
        public int Id { get; set; }
        public string SubscriptionStatusName { get; set; }
    }
}
