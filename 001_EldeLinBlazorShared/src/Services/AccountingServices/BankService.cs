/*
 * Wraps the bank REST endpoints for a client: read methods turn the HTTP response into bank DTOs
 * or exceptions, and write methods post or put a BankDto and read back the server's copy. The fund
 * transfer goes through the shared HttpClientHelper instead of the raw HttpClient. Both are held
 * for the service's lifetime, so routes resolve against whatever the caller configured on them.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class BankService : IBankService
    {
        private readonly HttpClient _httpClient;
        private readonly HttpClientHelper httpClientHelper; 
        public BankService(HttpClient httpClient, HttpClientHelper httpClientHelper)
        {
            _httpClient = httpClient;
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Returns an empty sequence on 204, the deserialized list on any other success code, and
        /// throws on a failure status with the status and response body in the message. GetAsync
        /// runs before the try, so transport errors surface as they are, while status errors are
        /// rewrapped into a new Exception that keeps only the message text.
        /// </summary>
        public async Task<IEnumerable<BankDto>> GetBanks()
        {
            var response = await _httpClient.GetAsync("/api/Bank/GetAllBanks");
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                    {
                        return Enumerable.Empty<BankDto>();
                    }
                    else
                    {
                        return await response.Content.ReadFromJsonAsync<IEnumerable<BankDto>>();
                    }
                }
                else
                {
                    var message = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {message}");
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Here the request itself is inside the try, so a transport failure is rewrapped too. A
        /// 204 gives the caller null rather than an exception.
        /// </summary>
        public async Task<BankDto> GetBank(int id)
        {
            try
            {
                var response = await _httpClient.GetAsync($@"/api/Bank/{id}");
                if (response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                    {
                        return null;
                    }
                    else
                    {
                        return await response.Content.ReadFromJsonAsync<BankDto>();
                    }
                }
                else
                {
                    var message = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {message}");
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// No status check is made: whatever body comes back is deserialized as a BankDto.
        /// </summary>
        public async Task<BankDto> AddBank(BankDto bank)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Bank", bank);

            return await response.Content.ReadFromJsonAsync<BankDto>();
        }
        public async Task<BankDto> UpdateBank(BankDto bank)
        {
            // The Id of the passed DTO picks the route, so it must be set before the call.
            var response = await _httpClient.PutAsJsonAsync($@"/api/Bank/{bank.Id}", bank);

            return await response.Content.ReadFromJsonAsync<BankDto>();
        }

        public async Task<bool> DeleteBank(int id)
        {
            var response = await _httpClient.DeleteAsync($@"/api/Bank/{id}");

            // Only 200 counts as success, so a 204 No Content returns false even though it is a
            // success code.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public async Task<VoucherHeader> TransferFunds(TransferFundsView transferFundsView)
        {
            return await httpClientHelper.Update<VoucherHeader, TransferFundsView>("/api/Bank/TransferFunds", transferFundsView);
        }
    }
}
