/*
 * Holds a delivery location: its code, name, country, delivery fee and disabled flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComLocationsView
    {
        /// <summary>
        /// Every member is a value type or a string, so the shallow copy is fully independent.
        /// </summary>
        public EComLocationsView Clone() => (EComLocationsView)MemberwiseClone();
        public string Code { get; set; }
        public double DeliveryFee { get; set; }
        public int EComCountryId { get; set; }
        public int Id { get; set; }
        public bool IsDisabled { get; set; }
        public string Name { get; set; }
    }
}
