namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComCategoriesView
    {
        /// <summary>The category above this one in the tree; null at the top.</summary>
        public int? ParentId { get; set; }
        public string CategoryName { get; set; }
        public EComCategoriesView Clone() => (EComCategoriesView)MemberwiseClone();
        public string EComCategoryName { get; set; }
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public double? RoyalityPtsPercentage { get; set; }
    }
}
