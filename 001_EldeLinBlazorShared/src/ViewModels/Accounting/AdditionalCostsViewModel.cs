namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AdditionalCostsViewModel
    {
        public string CostsName { get; set; }
        public int CreditAccount { get; set; }
        public string CreditAccountCode { get; set; }
        public string CreditAccountName { get; set; }
        public int DebitAccount { get; set; }
        public string DebitAccountCode { get; set; }
        public string DebitAccountName { get; set; }
        public byte? Id { get; set; }
    }
}
