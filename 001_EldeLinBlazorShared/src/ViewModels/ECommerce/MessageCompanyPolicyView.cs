/*
 * Holds only an active flag, with a shallow Clone.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class MessageCompanyPolicyView
    {
        public MessageCompanyPolicyView Clone() => (MessageCompanyPolicyView)MemberwiseClone();
        public bool IsActive { get; set; }
    }
}
