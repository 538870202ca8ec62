namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CompanyAccountDto
    {
        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }
        public string ExchangeGainAccountCode { get; set; }
        public int ExchangeGainAccountId { get; set; }
        public string ExchangeGainAccountName { get; set; }
        public string ExchangeLossAccountCode { get; set; }
        public int ExchangeLossAccountId { get; set; }
        public string ExchangeLossAccountName { get; set; }
        public int? AccountId { get; set; }
    }
}
