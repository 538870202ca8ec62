/*
 * Calls the payment template endpoints of the web API. Add and delete use HttpClient directly and
 * call EnsureSuccessStatusCode, which turns a non-success status into an HttpRequestException.
 * Reads and the update go through HttpClientHelper. The IsSupplier flag is sent as a query value
 * on add and on list.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
    public class PaymentTemplateService : IPaymentTemplateService
    {
        private readonly HttpClientHelper _httpClientHelper;
        private readonly HttpClient _httpClient;

        public PaymentTemplateService(HttpClientHelper httpClientHelper, HttpClient httpClient)
        {
            _httpClientHelper = httpClientHelper;
            _httpClient = httpClient;
        }
        public async Task<PaymentTemplateView> AddPaymentTemplate(PaymentTemplateView paymentTemplateView, bool IsSupplier)
        {
            // A bool inside the interpolated string is formatted as "True" or "False".
            var result = await _httpClient.PostAsJsonAsync($"/api/PaymentTemplate?IsSupplier={IsSupplier}", paymentTemplateView);
            // The status is checked before the body is read, so an error body is never
            // deserialized as a template.
            result.EnsureSuccessStatusCode();
            return await result.Content.ReadFromJsonAsync<PaymentTemplateView>();
        }

        public async Task DeletePaymentTemplateById(byte id)
        {
            // The id travels as a query value on the literal path segment "id". The response is
            // checked for success; its body is not read.
            var result = await _httpClient.DeleteAsync($"api/PaymentTemplate/id?id={id}");
            result.EnsureSuccessStatusCode();
        }

        public async Task<IEnumerable<PaymentTemplateView>> GetAllPaymentTemplate(bool IsSupplier)
        {
            return await _httpClientHelper.Get<IEnumerable<PaymentTemplateView>>($"api/PaymentTemplate/GetAllPaymentsTemplates?IsSupplier={IsSupplier}", true);
        }

        public async Task<PaymentTemplateView> GetPaymentTemplateById(byte id)
        {
            // This uses the same literal "id" path segment with a query value as the delete call.
            return await _httpClientHelper.Get<PaymentTemplateView>($"api/PaymentTemplate/id?id={id}", true);
        }

        public async Task<PaymentTemplateView> UpdatePaymentTemplate(PaymentTemplateView paymentTemplateView)
        {
            // The id comes from the view and is sent as a query value rather than a path segment,
            // while the whole view goes as the body.
            return await _httpClientHelper.Update<PaymentTemplateView,PaymentTemplateView>($"api/PaymentTemplate?id={paymentTemplateView.Id}", paymentTemplateView, true);
        }
    }
}
