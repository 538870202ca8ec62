namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// An additional cost of a received document (freight, customs...): the cost setup, the
    /// partner it is owed to, and its amount in the cost's currency and in local currency.
    /// </summary>
    public class AdditionalCostView
    {
        public byte Id { get; set; }
        public byte AdditionalCostSetupId { get; set; }
        public byte CurrencyId { get; set; }
        public double CurrencyRate { get; set; }
        public double FxAmount { get; set; }
        /// <summary>The amount in local currency: the amount at the cost currency's rate.</summary>
        public double NetAmount => FxAmount * CurrencyRate;
        public int? PartnerId { get; set; }
        public bool IsSupplierLinked { get; set; }
        public string DebitAccountName { get; set; }
        public string CreditAccountName { get; set; }
        public Guid TempKey { get; set; } = Guid.NewGuid();
    }
}
