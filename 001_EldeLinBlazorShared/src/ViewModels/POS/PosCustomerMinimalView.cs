/*
 * A customer cut down to id, name, contact, country code and an optional email.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosCustomerMinimalView
    {
        public string Contact { get; set; }
        public string CountryCode { get; set; }
        public string? Email { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
