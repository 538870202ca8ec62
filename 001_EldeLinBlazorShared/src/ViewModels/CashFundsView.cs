using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A cash fund (its code, name and ledger account) and, as the injected service the cash funds
    /// screen uses, the reading and saving of the funds through api/CashFund.
    /// </summary>
    public class CashFundsView
    {
        private readonly HttpClientHelper httpClientHelper;

        public CashFundsView()
        {
        }

        public CashFundsView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public short Id { get; set; }
        public string ShortCode { get; set; }
        public string CashFundName { get; set; }
        public int? AccountId { get; set; }
        public string AccountName { get; set; }

        public async Task<IEnumerable<CashFundsView>> GetCashFunds()
        {
            return await httpClientHelper.Get<List<CashFundsView>>("api/CashFund", true) ?? new List<CashFundsView>();
        }

        public async Task<CashFundsView> Add(CashFundsView cashFund)
        {
            return await httpClientHelper.Add<CashFundsView, CashFundsView>("api/CashFund", cashFund, true);
        }

        public async Task<CashFundsView> Update(CashFundsView cashFund)
        {
            return await httpClientHelper.Update<CashFundsView, CashFundsView>($"api/CashFund/{cashFund.Id}", cashFund, true);
        }

        public async Task Delete(short id)
        {
            await httpClientHelper.Delete($"api/CashFund/{id}", true);
        }
    }
}
