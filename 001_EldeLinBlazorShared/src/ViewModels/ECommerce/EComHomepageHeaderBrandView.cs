namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComHomepageHeaderBrandView
    {
    }
}
