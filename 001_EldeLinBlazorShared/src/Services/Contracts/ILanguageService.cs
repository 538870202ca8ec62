/*
 * Declares one asynchronous read that returns languages as a LanguagesView sequence.
 */
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface ILanguageService
    {
        Task<IEnumerable<LanguagesView>> GetLanguages();
    }
}
