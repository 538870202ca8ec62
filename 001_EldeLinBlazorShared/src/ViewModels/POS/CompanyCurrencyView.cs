/*
 * A company's currency name and decimal places, with the places also given as a string and an
 * optional main currency id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class CompanyCurrencyView
    {
        public string CurrencyName { get; set; }
        public int DecimalPlaces { get; set; }
        public string DecimalPlacesString { get; set; }
        public byte? MainCurrencyId { get; set; }
    }
}
