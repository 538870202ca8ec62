namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// The design of the company's loyalty card: its colours, logo and strip image.
    /// </summary>
    public class LoyaltyCardDesignView
    {
        public string BgColour { get; set; }
        public LoyaltyCardDesignView Clone() => (LoyaltyCardDesignView)MemberwiseClone();
        public int Id { get; set; }
        public string LabelColour { get; set; }
        public string LogoPath { get; set; }
        public string StripImagePath { get; set; }
        public string ValueColour { get; set; }
    }
}
