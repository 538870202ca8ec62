namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// Count of one denomination in a cash handover line; value times count adds to the line's
    /// actual value.
    /// </summary>
    public class UserReconciliationDenominationView
    {
        public UserReconciliationDenominationView Clone() => (UserReconciliationDenominationView)MemberwiseClone();
        public int Id { get; set; }
        public int UserReconciliationId { get; set; }
        public byte PosCurrencyDenominationsId { get; set; }
        public byte PosCurrenciesId { get; set; }
        public byte PaymentTypeId { get; set; }
        public double DenominationValue { get; set; }
        public string DenominationUnit { get; set; }
        public int Count { get; set; }
    }
}
