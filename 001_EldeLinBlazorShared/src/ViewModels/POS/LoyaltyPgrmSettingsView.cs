namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Loyalty programme settings of a company: how many points a currency amount earns, the
    /// smallest redeemable number of points and the bonus points of a new customer.
    /// </summary>
    public class LoyaltyPgrmSettingsView
    {
        public double BaseDenominationValue { get; set; }
        public byte BasePoint { get; set; }
        public int BonusPts { get; set; }
        public LoyaltyPgrmSettingsView Clone() => (LoyaltyPgrmSettingsView)MemberwiseClone();
        public byte? CompanyId { get; set; }
        public int CurrencyEquivBase { get; set; }
        public string Currencylabel { get; set; }
        public int MinRedeemLimit { get; set; }
    }
}
