using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.CRMServices
{
    /// <summary>
    /// Client for api/FAQs: the help questions per module, in each language.
    /// </summary>
    public class FAQsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public FAQsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The questions in the user's language, for the help pages.
        /// </summary>
        public async Task<List<FaqsDictionaryView>> GetAllFaqDictionaries()
        {
            return await httpClientHelper.Get<List<FaqsDictionaryView>>("api/FAQs/All", true);
        }

        /// <summary>
        /// The questions to maintain, in the default language.
        /// </summary>
        public async Task<IEnumerable<FaqsDictionaryView>> GetFaqDictionaries()
        {
            return await httpClientHelper.Get<IEnumerable<FaqsDictionaryView>>("api/FAQs", true);
        }

        public async Task<List<ModuleView>> GetAllModules()
        {
            return await httpClientHelper.Get<List<ModuleView>>("api/FAQs/Modules", true);
        }

        public async Task<FaqsDictionaryView> AddFaqDictionaries(FaqView faq)
        {
            return await httpClientHelper.Add<FaqsDictionaryView, FaqView>("api/FAQs", faq, true);
        }

        public async Task<FaqsDictionaryView> EditFaqDictionaries(FaqView faq)
        {
            return await httpClientHelper.Update<FaqsDictionaryView, FaqView>("api/FAQs", faq, true);
        }

        public async Task DeleteFaqDictionaries(FaqsDictionaryView faq)
        {
            await httpClientHelper.Delete($"api/FAQs/{faq.Id}", true);
        }
    }
}
