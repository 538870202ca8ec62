/*
 * Declares asynchronous social type CRUD keyed by byte ids. DeleteSocialType returns a SocialTypes
 * value rather than a bare Task.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ISocialTypesService
    {
        Task<IEnumerable<SocialTypes>> GetSocialTypes();
        Task<SocialTypes> GetSocialType(byte id);
        Task<SocialTypes> AddSocialTypes(SocialTypes socialTypes);
        Task<SocialTypes> UpdateSocialTypes(SocialTypes socialTypes);
        Task<SocialTypes> DeleteSocialType(byte id);

    }
}
