/*
 * Gives typed async access to the email placeholder API: listing email types, listing or paging
 * body sentences, and fetching, creating, updating or deleting one sentence by id. Each method
 * makes a single call through the injected HttpClientHelper and returns the result typed as the
 * helper's generic argument. Every call passes true as the last argument. No state is held beyond
 * the helper.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.RequestDto;
namespace EldeLin.Blazor.Shared.Services
{
    public class EmailPlaceholdersService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EmailPlaceholdersService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<List<EmailTypesView>> GetAllEmailTypesAsync()
        {
            return await httpClientHelper.Get<List<EmailTypesView>>("api/EmailPlaceholder/EmailTypes", true);
        }   
        public async Task<List<EmailBodySentenceView>> GetAllEmailBodySentencesAsync()
        {
            return await httpClientHelper.Get<List<EmailBodySentenceView>>("api/EmailPlaceholder/All", true);
        }   
        /// <summary>
        /// For example, page 2 of size 10 with no search sends
        /// SearchString=&amp;PageNumber=2&amp;PageSize=10.
        /// </summary>
        public async Task<PagedList<EmailBodySentenceView>> GetAllEmailBodySentencesPaged(PaginationParams paginationParams)
        {
            // The search text is escaped. A null SearchString sends an empty value.
            return await httpClientHelper.Get<PagedList<EmailBodySentenceView>>($"api/EmailPlaceholder?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }
        /// <summary>
        /// id fills the last path segment, e.g. id 12 requests api/EmailPlaceholder/12. Update and
        /// delete address that same route.
        /// </summary>
        public async Task<EmailBodySentenceView> GetEmailBodySentenceByIdAsync(int id)
        {
            return await httpClientHelper.Get<EmailBodySentenceView>($"api/EmailPlaceholder/{id}", true);
        }

        public async Task<EmailBodySentenceView> AddEmailBodySentenceAsync(EmailBodySentenceView sentence)
        {
            return await httpClientHelper.Add<EmailBodySentenceView, EmailBodySentenceView>("api/EmailPlaceholder", sentence, true);
        }

        /// <summary>
        /// The URL takes its id from the parameter, not from updatedSentence, and the body is sent
        /// as given.
        /// </summary>
        public async Task<EmailBodySentenceView> UpdateEmailBodySentenceAsync(int id, EmailBodySentenceView updatedSentence)
        {
            return await httpClientHelper.Update<EmailBodySentenceView,EmailBodySentenceView>($"api/EmailPlaceholder/{id}", updatedSentence, true);
        }

        public async Task<bool> DeleteEmailBodySentenceAsync(int id)
        {
            // The result is whatever the helper's Delete yields when typed as bool.
            return await httpClientHelper.Delete<bool>($"api/EmailPlaceholder/{id}", true);
        }
    }
}
