namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComCountriesView
    {
        /// <summary>
        /// Copies the country and its locations, so edits to the copy leave this one as it was.
        /// </summary>
        public EComCountriesView Clone()
        {
            var copy = (EComCountriesView)MemberwiseClone();
            copy.ECommerceLocations = ECommerceLocations?.Select(v => v.Clone()).ToList();
            return copy;
        }
        public string Code { get; set; }
        public byte? CourierId { get; set; }
        public int EComSettingsId { get; set; }
        public List<EComLocationsView> ECommerceLocations { get; set; } = new();
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public string Name { get; set; }
    }
}
