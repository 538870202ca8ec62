namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A company's store settings: the minimum order for delivery, the app's colours, the
    /// countries and locations it delivers to, and its intro and carousel images.
    /// </summary>
    public class EComSettingsView
    {
        public int Id { get; set; }
        public double MinOrderAmt { get; set; }
        public string TextColor { get; set; }
        public string BackgroundColor { get; set; }
        public string PrimaryColor { get; set; }
        public string SecondaryColor { get; set; }
        public string AccentColor { get; set; }
        public List<int> CarasoulImageIds { get; set; } = new();
        public EComSettingsView Clone() => (EComSettingsView)MemberwiseClone();
        public List<EComCountriesView> ECommerceCountries { get; set; } = new();
        public bool HasIntro { get; set; }
    }
}
