namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A product tag shown under a store homepage header.
    /// </summary>
    public class EComHomepageHeaderTagsView
    {
        public int Id { get; set; }
        public int HomePageHeaderId { get; set; }
        public int TagId { get; set; }
        public string TagName { get; set; }
    }
}
