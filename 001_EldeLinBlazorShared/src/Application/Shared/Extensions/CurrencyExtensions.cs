using System.Globalization;

namespace EldeLin.Application.Shared.Extensions
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// An amount written in Sri Lankan rupees with two decimals and thousands separators, as in
        /// "Rs. 1,234.50".
        /// </summary>
        public static string ToSriLankaRupee(this decimal value)
        {
            return "Rs. " + value.ToString("N2", CultureInfo.InvariantCulture);
        }
    }
}
