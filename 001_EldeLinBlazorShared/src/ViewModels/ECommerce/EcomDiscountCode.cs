namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EcomDiscountCode
    {
        public bool IsActive { get; set; }
    }
}
