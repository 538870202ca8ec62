/*
 * Declares asynchronous social account CRUD keyed by byte ids, plus a list filtered by byte
 * companyId. Delete returns a bare Task.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ISocialAccountsService
    {
        Task<IEnumerable<SocialAccounts>> GetSocialAccounts();
        Task<SocialAccounts> GetSocialAccount(byte id);
        Task<IEnumerable<SocialAccounts>> GetCompanySocialAccounts(byte companyId);
        Task<SocialAccounts> AddSocialAccount(SocialAccounts socialAccounts);
        Task<SocialAccounts> UpdateSocialAccount(SocialAccounts socialAccounts);
        Task DeleteSocialAccount(byte id);

    }
}
