namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComCategoriesView
    {
        public string CategoryName { get; set; }
        public EComCategoriesView Clone() => (EComCategoriesView)MemberwiseClone();
        public string EComCategoryName { get; set; }
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public double? RoyalityPtsPercentage { get; set; }
    }
}
