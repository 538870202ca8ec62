/*
 * Client calls for bank statements: fetch a statement summary and mark vouchers cleared or
 * uncleared through HttpClientHelper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class BankStatementService
    {
        private readonly HttpClientHelper httpClientHelper;
        public BankStatementService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<BankStatementView> GetBankStatement(int Id, bool IsBank)
        {
            // The bool is formatted by ToString, so the query carries IsBank=True or IsBank=False.
            return await httpClientHelper.Get<BankStatementView>($"api/BankStatement/{Id}/Summary?IsBank={IsBank}");
        }
        public async Task ClearVoucher(BankVoucherView bankVoucher)
        {
            // The bool the helper returns is discarded, and clearing differs from unclearing only
            // by the route.
            await httpClientHelper.Update<bool, BankVoucherView>("api/BankStatement", bankVoucher);
        }
        public async Task UnClearVoucher(BankVoucherView bankVoucher)
        {
            await httpClientHelper.Update<bool, BankVoucherView>("api/BankStatement/UnClear", bankVoucher);
        }
    }
}
