namespace EldeLin.Blazor.Shared.ViewModels
{
    public class AdditionalCostView
    {
        public int AdditionalCostSetupId { get; set; }
        public byte CurrencyId { get; set; }
        public double CurrencyRate { get; set; }
        public int NetAmount { get; set; }
        public int PartnerId { get; set; }
        public Guid TempKey { get; set; }
    }
}
