/*
 * Holds an e-commerce policy's id, name and active flag, with a shallow Clone.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComCompanyPoliciesView
    {
        public EComCompanyPoliciesView Clone() => (EComCompanyPoliciesView)MemberwiseClone();
        public int EComPolicyId { get; set; }
        public string PolicyName { get; set; }
        public bool IsActive { get; set; }
    }
}
