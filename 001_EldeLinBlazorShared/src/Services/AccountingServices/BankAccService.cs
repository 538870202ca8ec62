/*
 * Bank account client that forwards each call to HttpClientHelper on api/BankAcc routes;
 * single-account calls key the route by id, and account types come from their own route.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/BankAcc: the company's bank accounts and their types.
/// </summary>
public class BankAccService : IBankAccService
{
    private readonly HttpClientHelper httpClientHelper;

    public BankAccService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<IEnumerable<BankAccDto>> GetBankAccounts()
    {
        return await httpClientHelper.Get<IEnumerable<BankAccDto>>("api/BankAcc", true);
    }

    public async Task<BankAccDto> GetBankAccount(int id)
    {
        return await httpClientHelper.Get<BankAccDto>($"api/BankAcc/{id}", true);
    }

    public async Task<BankAccDto> AddBankAccount(BankAccDto bankaccount)
    {
        return await httpClientHelper.Add<BankAccDto, BankAccDto>("api/BankAcc", bankaccount, true);
    }

    public async Task<BankAccDto> UpdateBankAccount(BankAccDto bankaccount)
    {
        // bankaccount.Id fills the route, so a null object throws before any request.
        return await httpClientHelper.Update<BankAccDto, BankAccDto>($"api/BankAcc/{bankaccount.Id}", bankaccount, true);
    }

    public async Task<bool> DeleteBankAccount(int id)
    {
        // The reply is read as a bool, the helper's answer for the delete.
        return await httpClientHelper.Delete<bool>($"api/BankAcc/{id}", true);
    }

    public async Task<IEnumerable<BankAccountsTypeDto>> GetBankAccountsTypes()
    {
        // Types come from their own route, separate from the accounts.
        return await httpClientHelper.Get<IEnumerable<BankAccountsTypeDto>>("api/BankAcc/Types", true);
    }
}
