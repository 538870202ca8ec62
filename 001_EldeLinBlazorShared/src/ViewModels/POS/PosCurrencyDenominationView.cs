namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// A note or coin of a POS currency: its value and the unit it is counted in.
    /// </summary>
    public class PosCurrencyDenominationView
    {
        public PosCurrencyDenominationView Clone() => (PosCurrencyDenominationView)MemberwiseClone();
        public byte Id { get; set; }
        public byte PosCurrenciesId { get; set; }
        public double DenominationValue { get; set; }
        public string DenominationUnit { get; set; }
    }
}
