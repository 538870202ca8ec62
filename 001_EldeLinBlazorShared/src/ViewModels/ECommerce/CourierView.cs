namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    /// <summary>
    /// A delivery company and the countries (with their locations) it delivers to.
    /// </summary>
    public class CourierView
    {
        public byte Id { get; set; }
        public string CourierName { get; set; }
        public List<EComCountriesView> Countries { get; set; } = new();
    }
}
