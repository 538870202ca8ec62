namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosCategory
    {
        public string CategoryName { get; set; }
        public PosCategory Clone() => (PosCategory)MemberwiseClone();
        public string PosCategoryName { get; set; }
        public double? RoyalityPtsPercentage { get; set; }
    }
}
