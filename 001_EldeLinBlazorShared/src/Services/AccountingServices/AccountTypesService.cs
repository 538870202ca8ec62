/*
 * Each method sends one request on the injected HttpClient and hands the response to Read, which
 * turns a failure status into an exception, a 204 into the type's default and any other success
 * into the deserialized JSON body. The list call also maps a null result to an empty sequence.
 */
using System.Net;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/AccountTypes. It is a typed client: its HttpClient is the "Quavoto.API" one
/// that the registration gives it, so it calls that client directly. A failed status throws with
/// the server's text.
/// </summary>
public class AccountTypesService : IAccountTypesService
{
    private readonly HttpClient httpClient;

    public AccountTypesService(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    public async Task<IEnumerable<AccountTypesView>> GetAccountTypes()
    {
        // A 204 or a JSON null body gives null from Read; the ?? turns it into an empty sequence
        // so callers can enumerate without a check.
        return await Read<IEnumerable<AccountTypesView>>(await httpClient.GetAsync("api/AccountTypes")) ?? Enumerable.Empty<AccountTypesView>();
    }

    public async Task<AccountTypesView> GetAccountType(int id)
    {
        return await Read<AccountTypesView>(await httpClient.GetAsync($"api/AccountTypes/{id}"));
    }

    public async Task<AccountTypesView> AddAccountType(AccountTypesView accountType)
    {
        return await Read<AccountTypesView>(await httpClient.PostAsJsonAsync("api/AccountTypes", accountType));
    }

    public async Task<AccountTypesView> UpdateAccountType(AccountTypesView accountType)
    {
        // The route id comes from the object itself, so accountType must not be null.
        return await Read<AccountTypesView>(await httpClient.PutAsJsonAsync($"api/AccountTypes/{accountType.Id}", accountType));
    }

    public async Task<AccountTypesView> DeleteAccountType(int id)
    {
        return await Read<AccountTypesView>(await httpClient.DeleteAsync($"api/AccountTypes/{id}"));
    }

    private static async Task<T> Read<T>(HttpResponseMessage response)
    {
        if (!response.IsSuccessStatusCode)
        {
            throw new Exception(await response.Content.ReadAsStringAsync());
        }
        // Checked after the success test because 204 counts as success; without it, deserializing
        // the empty body would throw.
        if (response.StatusCode == HttpStatusCode.NoContent)
        {
            return default;
        }
        return await response.Content.ReadFromJsonAsync<T>();
    }
}
