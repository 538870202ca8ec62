namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A country as the customer and address screens list it: its ISO codes, its currency and its
    /// flag image.
    /// </summary>
    public class Countries
    {
        public string CountryImage { get; set; }
        public string CurrencyCode { get; set; }
        public string Name { get; set; }
        public string NumericCode { get; set; }
        public string ThreeLetterCode { get; set; }
        public string TwoLetterCode { get; set; }
    }
}
