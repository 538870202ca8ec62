namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// One line of a cashier's cash handover: the book value from sales against the counted
    /// (actual) value, per payment type and currency.
    /// </summary>
    public class UserReconciliation
    {
        /// <summary>
        /// Copies the line and its denomination counts, so edits to the copy leave this one as it was.
        /// </summary>
        public UserReconciliation Clone()
        {
            var copy = (UserReconciliation)MemberwiseClone();
            copy.ActualValueDenomination = ActualValueDenomination?.Select(v => v.Clone()).ToList();
            return copy;
        }
        public int Id { get; set; }
        public int ReportHeaderId { get; set; }
        public int? UserId { get; set; }
        public int? ShiftUserId { get; set; }
        public byte? PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public byte? CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyFullName { get; set; }
        public double BookValue { get; set; }
        public double ActualValue { get; set; }
        public double GainLoss { get; set; }
        public double? ExtraAmount { get; set; }
        public double? ExchangeRate { get; set; }
        public List<UserReconciliationDenominationView> ActualValueDenomination { get; set; } = new();
    }
}
