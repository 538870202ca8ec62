/*
 * Fetches the company's languages with one Get through HttpClientHelper. Nothing is cached, so
 * every call makes a new request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/Language: the languages a company can work in.
    /// </summary>
    public class LanguageService : ILanguageService
    {
        private readonly HttpClientHelper httpClientHelper;

        public LanguageService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<LanguagesView>> GetLanguages()
        {
            // The whole list comes back in one reply, with no paging or filter.
            return await httpClientHelper.Get<IEnumerable<LanguagesView>>("api/Language", true);
        }
    }
}
