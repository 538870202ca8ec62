namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A brand shown under a store homepage header.
    /// </summary>
    public class EComHomepageHeaderBrandView
    {
        public int Id { get; set; }
        public int HomePageHeaderId { get; set; }
        public int BrandId { get; set; }
        public string BrandName { get; set; }
        public string ImagePath { get; set; }
    }
}
