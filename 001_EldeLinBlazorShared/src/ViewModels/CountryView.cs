/*
 * Holds a country's name, currency code, labels and an optional rate.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class CountryView
    {
        public string CountryName { get; set; }
        public string CurrencyCode { get; set; }
        public byte Id { get; set; }
        public string Label { get; set; }
        public string LabelSubUnit { get; set; }
        public decimal? Rate { get; set; }
    }
}
