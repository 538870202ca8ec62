namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComCountriesView
    {
        public string Code { get; set; }
        public byte? CourierId { get; set; }
        public int EComSettingsId { get; set; }
        public List<EComLocationsView> ECommerceLocations { get; set; } = new();
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public string Name { get; set; }
    }
}
