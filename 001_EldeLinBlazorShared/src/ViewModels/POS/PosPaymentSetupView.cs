namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosPaymentSetupView
    {
        public int Id { get; set; }
        public int LocationId { get; set; }
        public short? PosPaymentTypeId { get; set; }
        public string PosPaymnetTypeName { get; set; }
        public string ForeignName { get; set; }
        public short? FundAccountId { get; set; }
        public string FundAccountName { get; set; }
        public bool IsBank { get; set; }
        /// <summary>The grid's key, so that rows not stored yet (Id 0) are told apart.</summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();
    }
}
