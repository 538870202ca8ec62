namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComHomepageHeaderTagsView
    {
    }
}
