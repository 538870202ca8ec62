/*
 * A currency: its short and full names, its rate, and the number of decimal places its amounts
 * use.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class Currencies
    {
        public string CurrencyFullName { get; set; }
        public string CurrencyName { get; set; }
        public byte DecimalPlaces { get; set; }
        public byte Id { get; set; }
        public decimal Rate { get; set; }
    }
}
