namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class LoyaltyCardDesignView
    {
        public string BgColour { get; set; }
        public LoyaltyCardDesignView Clone() => (LoyaltyCardDesignView)MemberwiseClone();
        public int Id { get; set; }
        public string LabelColour { get; set; }
        public List<string> LogoPath { get; set; }
        public string StripImagePath { get; set; }
        public decimal ValueColour { get; set; }
    }
}
