namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class LoyaltyPgrmSettingsView
    {
        public double BaseDenominationValue { get; set; }
        public string BasePoint { get; set; }
        public int BonusPts { get; set; }
        public LoyaltyPgrmSettingsView Clone() => (LoyaltyPgrmSettingsView)MemberwiseClone();
        public int CompanyId { get; set; }
        public double CurrencyEquivBase { get; set; }
        public string Currencylabel { get; set; }
        public string MinRedeemLimit { get; set; }
    }
}
