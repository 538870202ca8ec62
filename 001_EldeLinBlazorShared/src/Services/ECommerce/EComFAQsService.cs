/*
 * Client for the FAQ endpoints under api/EComFaqs. There are two reads: GetAllFaqs returns flat
 * EComFaqView entries and GetAllFaqsV2 returns EComFaqDictionaryView entries. Add and edit send an
 * EComFAQViewV2 and get back a dictionary view, while delete sends the dictionary view itself. All
 * writes go through HttpClientHelper.Update.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComFAQsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComFAQsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<List<EComFaqView>> GetAllFaqDictionaries()
        {
            return await httpClientHelper.Get<List<EComFaqView>>($"api/EComFaqs/GetAllFaqs", true);
        }

        /// <summary>
        /// The helper deserializes into a List, which the IEnumerable return type exposes only as a
        /// sequence.
        /// </summary>
        public async Task<IEnumerable<EComFaqDictionaryView>> GetFaqDictionaries()
        {
            return await httpClientHelper.Get<List<EComFaqDictionaryView>>($"api/EComFaqs/GetAllFaqsV2", true);
        }

        public async Task<EComFaqDictionaryView> AddFaqDictionaries(EComFAQViewV2 Faq)
        {
            return await httpClientHelper.Update<EComFaqDictionaryView, EComFAQViewV2>($"api/EComFaqs/AddFAQ", Faq, true);
        }
        public async Task<EComFaqDictionaryView> EditFaqDictionaries(EComFAQViewV2 Faq)
        {
            return await httpClientHelper.Update<EComFaqDictionaryView, EComFAQViewV2>($"api/EComFaqs/EditFAQ", Faq, true);
        }
        /// <summary>
        /// Takes the dictionary view, not an EComFAQViewV2, so callers pass an entry as it was
        /// loaded by GetFaqDictionaries.
        /// </summary>
        public async Task<EComFaqDictionaryView> DeleteFaqDictionaries(EComFaqDictionaryView Faq)
        {

            return await httpClientHelper.Update<EComFaqDictionaryView, EComFaqDictionaryView>($"api/EComFaqs/DeleteFAQ", Faq, true);
        }
    }
}
