using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// The account a company uses for one account setup type (and its exchange gain and loss
    /// accounts). Registered as a service too: the company screens inject it to read and save a
    /// company's accounts.
    /// </summary>
    public class CompanyAccountDto
    {
        private readonly HttpClientHelper httpClientHelper;

        public CompanyAccountDto()
        {
        }

        public CompanyAccountDto(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public CompanyAccountDto(byte accountSetupTypeId, int? accountId)
        {
            AccountSetupTypeId = accountSetupTypeId;
            AccountId = accountId;
        }

        public byte? AccountSetupTypeId { get; set; }
        public byte CompanyId { get; set; }
        public string ExchangeGainAccountCode { get; set; }
        public int ExchangeGainAccountId { get; set; }
        public string ExchangeGainAccountName { get; set; }
        public string ExchangeLossAccountCode { get; set; }
        public int ExchangeLossAccountId { get; set; }
        public string ExchangeLossAccountName { get; set; }
        public int? AccountId { get; set; }

        public async Task<IEnumerable<CompanyAccountDto>> Get(byte companyId) =>
            await httpClientHelper.Get<IEnumerable<CompanyAccountDto>>($"api/CompanyAccount/{companyId}", true) ?? new List<CompanyAccountDto>();

        public async Task Update(List<CompanyAccountDto> companyAccounts) =>
            await httpClientHelper.Update<List<CompanyAccountDto>>("api/CompanyAccount", companyAccounts, true);
    }
}
