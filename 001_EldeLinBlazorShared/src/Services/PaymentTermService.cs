/*
 * Calls the payment term endpoints of the web API. Every call except delete goes through
 * HttpClientHelper with a true flag, while delete uses HttpClient directly and only checks the
 * status. Ids are bytes, so only terms numbered 0 through 255 can be addressed.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
    public class PaymentTermService : IPaymentTermService
    {
        private readonly HttpClientHelper _httpClientHelper;
        private readonly HttpClient _httpClient;

        public PaymentTermService(HttpClientHelper httpClientHelper, HttpClient httpClient)
        {
            _httpClientHelper = httpClientHelper;
            _httpClient = httpClient;
        }
        public async Task<PaymentTermView> AddPaymentTerm(PaymentTermView paymentTermView)
        {
            // The added term comes back as the deserialized server reply, so any values the server
            // assigns are in the result.
            return await _httpClientHelper.Add<PaymentTermView,PaymentTermView>("/api/PaymentTerm", paymentTermView, true);
        }

        public async Task DeletePaymentTermById(byte id)
        {
            // A failed send or a non-success status surfaces as an exception.
            var response = await _httpClient.DeleteAsync($"api/PaymentTerm/id?id={id}");
            response.EnsureSuccessStatusCode();
        }

        public async Task<PaymentTermView> GetPaymentTermById(byte id)
        {
            return await _httpClientHelper.Get<PaymentTermView>($"api/PaymentTerm/id?id={id}", true);

        }

        public async Task<IEnumerable<PaymentTermView>> GetPaymentTerms()
        {
            return await _httpClientHelper.Get<IEnumerable<PaymentTermView>>("api/PaymentTerm/GetAllPaymentTerms", true);

        }

        public async Task<bool> TermHasTemplate(byte PaymentTermTemplateId)
        {
            // Returns the server's boolean answer for the given template id, which is sent as a
            // query value on a literal path segment.
            return await _httpClientHelper.Get<bool>($"api/PaymentTerm/PaymentTermTemplateId?PaymentTermTemplateId={PaymentTermTemplateId}", true);
        }

        public async Task<PaymentTermView> UpdatePaymentTerm(PaymentTermView paymentTermView)
        {
            // The id is read from the view and sent as a query value, and the whole view is sent
            // as the body.
            return await _httpClientHelper.Update<PaymentTermView, PaymentTermView>($"api/PaymentTerm?id={paymentTermView.Id}", paymentTermView, true);
        }
    }
}
