using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/TemplateAccount: which account groups a financial report template shows, and
/// in what order. DraggedAccount holds the account being dragged onto a template.
/// </summary>
public class TemplateAccountService
{
    private readonly HttpClientHelper httpClientHelper;

    public TemplateAccountService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public AccountGroups DraggedAccount { get; set; }

    public async Task<IEnumerable<AccountGroups>> GetTemplateAccountGroups(int TemplateId)
    {
        return await httpClientHelper.Get<IEnumerable<AccountGroups>>($"api/TemplateAccount/{TemplateId}", true);
    }

    /// <summary>
    /// Adds the account to the template and returns the template's whole group list.
    /// </summary>
    public async Task<IEnumerable<AccountGroups>> AddAccountGroup(TemplateAccount templateAccount)
    {
        return await httpClientHelper.Add<IEnumerable<AccountGroups>, TemplateAccount>("api/TemplateAccount", templateAccount, true);
    }

    /// <summary>
    /// Removes the account from the template and returns the template's whole group list.
    /// </summary>
    public async Task<IEnumerable<AccountGroups>> RemoveAccountGroups(TemplateAccount templateAccount)
    {
        return await httpClientHelper.Update<IEnumerable<AccountGroups>, TemplateAccount>("api/TemplateAccount/Remove", templateAccount, true);
    }

    /// <summary>
    /// Swaps the order of two accounts within a template.
    /// </summary>
    public async Task SwitchPositions(SwitchTemplateAccountsDto requestDto)
    {
        await httpClientHelper.Update<object, SwitchTemplateAccountsDto>("api/TemplateAccount/SwitchPositions", requestDto, true);
    }
}
