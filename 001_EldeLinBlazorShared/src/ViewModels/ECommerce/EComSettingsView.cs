namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComSettingsView
    {
        public List<int> CarasoulImageIds { get; set; }
        public EComSettingsView Clone() => (EComSettingsView)MemberwiseClone();
        public List<EComCountriesView> ECommerceCountries { get; set; } = new();
        public bool HasIntro { get; set; }
    }
}
