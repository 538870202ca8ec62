namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosCategory
    {
        /// <summary>The category above this one in the tree; null at the top.</summary>
        public int? ParentId { get; set; }
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public PosCategory Clone() => (PosCategory)MemberwiseClone();
        public string PosCategoryName { get; set; }
        public double? RoyalityPtsPercentage { get; set; }
    }
}
