/*
 * Wraps the financial-year endpoints of the API for a client: adding, updating, deleting and
 * reading years, listing a company's years, closing a month or a year, and finding the accounting
 * month for a date. Some methods go through the shared HttpClientHelper, while others call the raw
 * HttpClient and handle the status themselves, so failures surface differently from method to
 * method. The class keeps no state between calls beyond the two injected clients.
 */
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class FinancialYearsService : IFinancialYearsService
    {
        private readonly HttpClient _httpClient;
        private readonly HttpClientHelper _httpClientHelper;

        public FinancialYearsService(HttpClient httpClient, HttpClientHelper httpClientHelper)
        {
            _httpClient = httpClient;
            _httpClientHelper = httpClientHelper;
        }

        public async Task<FinancialYearsView> Add(FinancialYearsView FinancialYears)
        {
            return await _httpClientHelper.Add<FinancialYearsView, FinancialYearsView>("api/FinancialYears",FinancialYears,true);
        }

        /// <summary>
        /// This overload posts through HttpClient with the company Id in the query string, so a
        /// null Id sends an empty customcompany value. The response body is parsed as
        /// FinancialYearsView without a status check here.
        /// </summary>
        public async Task<FinancialYearsView> Add(FinancialYearsView FinancialYears, byte? Id)
        {
            return await (await _httpClient.PostAsJsonAsync($"api/FinancialYears?customcompany={Id}", FinancialYears)).Content.ReadFromJsonAsync<FinancialYearsView>();
        }

        public async Task<FinancialMonthsView> CloseMonth(int MonthId)
        {
            return await _httpClientHelper.Get<FinancialMonthsView>($"api/FinancialYears/CloseMonth/{MonthId}",true);
        }

        public async Task<FinancialYearsView> CloseYear(int MonthId)
        {
            return await _httpClientHelper.Get<FinancialYearsView>($"api/FinancialYears/CloseYear/{MonthId}", true);
        }
        /// <summary>
        /// Returns true for any 2xx status and false for every other status, without throwing on a
        /// failed status.
        /// </summary>
        public async Task<bool> Delete(int Id)
        {
            var response = await _httpClient.DeleteAsync("/api/FinancialYears/" + Id);

            if (response.IsSuccessStatusCode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A 204 response yields an empty sequence instead of parsing an empty body, and any other
        /// 2xx body is parsed as a list. A non-success status puts the body text into the exception
        /// message. The catch rethrows every failure as a plain Exception that carries only the
        /// original message. The GetAsync call sits outside the try, so errors from the request
        /// itself propagate unwrapped.
        /// </summary>
        public async Task<IEnumerable<FinancialYearsView>> Get()
        {
            var response = await _httpClient.GetAsync("/api/FinancialYears");
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                    {
                        return Enumerable.Empty<FinancialYearsView>();
                    }
                    return await response.Content.ReadFromJsonAsync<IEnumerable<FinancialYearsView>>();
                }
                var message = await response.Content.ReadAsStringAsync();
                throw new Exception($"Http status code: {response.StatusCode} message: {message}");
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as Get, except that 204 maps to null. Here the request is inside
        /// the try, so its errors are rewrapped as well.
        /// </summary>
        public async Task<FinancialYearsView> GetById(int Id)
        {
            try
            {
                var response = await _httpClient.GetAsync("/api/FinancialYears/" + Id);
                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode is System.Net.HttpStatusCode.NoContent)
                    {
                        return null;
                    }
                    return await response.Content.ReadFromJsonAsync<FinancialYearsView>();
                }
                var message = await response.Content.ReadAsStringAsync();
                throw new Exception($"Http status code: {response.StatusCode} message: {message}");
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
        }
   
        public async Task<IEnumerable<FinancialYearsView>> GetYearsByCompany(int CompanyId)
        {
            return await _httpClientHelper.Get<IEnumerable<FinancialYearsView>>($"api/FinancialYears/GetFinancialYearsByCompany?companyId={CompanyId}",true);
        }

        /// <summary>
        /// The record's Id selects the route segment, so it must be set before calling.
        /// </summary>
        public async Task<FinancialYearsView> Update(FinancialYearsView financialYears)
        {
            return  await (await _httpClient.PutAsJsonAsync($"/api/FinancialYears/{financialYears.Id}", financialYears)).Content.ReadFromJsonAsync<FinancialYearsView>();
        }


        /// <summary>
        /// The date keeps its time part, and the escaped colons (%3A) keep it a single query value.
        /// </summary>
        public async Task<FinancialMonthsView> CheckAccountingMonth(DateTime date)
        {
            // The DateTime is written in a culture-independent sortable format.
            return await _httpClientHelper.Get<FinancialMonthsView>($"api/FinancialYears/CheckAccountingMonth?date={Uri.EscapeDataString(date.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}", true);
        }
    }
}
