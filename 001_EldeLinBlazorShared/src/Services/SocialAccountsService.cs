/*
 * Implements ISocialAccountsService directly over HttpClient: it lists all social accounts or a
 * company's accounts, reads one, and adds, updates or deletes one. Each method checks the status
 * code itself. A non-success reply throws an Exception whose text holds the status code and the
 * response body. A 204 No Content reply is mapped to an empty sequence for the full list and to
 * null for the single read and the company list.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class SocialAccountsService : ISocialAccountsService
	{
		private readonly HttpClient httpClient;
		private readonly helper.HttpClientHelper httpClientHelper;

		public SocialAccountsService(HttpClient httpClient, helper.HttpClientHelper httpClientHelper)
		{
			this.httpClient = httpClient;
			this.httpClientHelper = httpClientHelper;
		}
		public async Task<IEnumerable<SocialAccounts>> GetSocialAccounts()
		{
			try
			{
				var response = await httpClient.GetAsync("api/SocialAccounts");
				if (response.IsSuccessStatusCode)
				{
					// A 204 counts as success, so it is checked inside the success branch before
					// any body is read.
					if (response.StatusCode == HttpStatusCode.NoContent)
					{
						return Enumerable.Empty<SocialAccounts>();
					}
					return await response.Content.ReadFromJsonAsync<IEnumerable<SocialAccounts>>();
				}
				var message = await response.Content.ReadAsStringAsync();
				throw new Exception($"Http status code: {response.StatusCode} message: {message}");
			}
			catch (Exception e)
			{

				// Any failure, including the status exception above, is replaced with a new
				// Exception carrying only the message. The original type, inner exception and
				// stack trace therefore do not reach the caller.
				throw new Exception(e.Message);
			}
		}

		public async Task<SocialAccounts> GetSocialAccount(byte id)
		{			
			try
			{									 
				var response = await httpClient.GetAsync($"api/SocialAccounts/{id}");				
				if (response.IsSuccessStatusCode)
				{
					if (response.StatusCode == HttpStatusCode.NoContent)
					{
						// A 204 reply yields null rather than an empty object, so callers must
						// handle a missing account.
						return null;
					}
					return await response.Content.ReadFromJsonAsync<SocialAccounts>();
				}
				var message = await response.Content.ReadAsStringAsync();
				throw new Exception($"Http status code: {response.StatusCode} message: {message}");
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<IEnumerable<SocialAccounts>> GetCompanySocialAccounts(byte companyId)
		{
			try
			{
				var response = await httpClient.GetAsync($"api/SocialAccounts/CompanySocialAccounts/{companyId}");
				if (response.IsSuccessStatusCode)
				{
					if (response.StatusCode == HttpStatusCode.NoContent)
					{
						// Unlike GetSocialAccounts, a company with no accounts comes back as null
						// rather than an empty sequence.
						return null;
					}
					return await response.Content.ReadFromJsonAsync<IEnumerable<SocialAccounts>>();
				}
				var message = await response.Content.ReadAsStringAsync();
				throw new Exception($"Http status code: {response.StatusCode} message: {message}");
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<SocialAccounts> AddSocialAccount(SocialAccounts socialAccounts)
		{
			try
			{
				var response = await httpClient.PostAsJsonAsync("/api/SocialAccounts", socialAccounts);
				if (!response.IsSuccessStatusCode)
					throw new Exception($"Http status code: {response.StatusCode} message: {await response.Content.ReadAsStringAsync()}");
				// On success, the body is read back as the stored account, which can carry values
				// the server filled in.
				return await response.Content.ReadFromJsonAsync<SocialAccounts>();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public async Task<SocialAccounts> UpdateSocialAccount(SocialAccounts socialAccounts)
		{
			// The id is taken from the body and placed in the path. This method has no try block,
			// so network errors reach the caller directly.
			var response = await httpClient.PutAsJsonAsync("/api/SocialAccounts/" + socialAccounts.Id, socialAccounts);
			if (!response.IsSuccessStatusCode)
				throw new Exception($"Http status code: {response.StatusCode} message: {await response.Content.ReadAsStringAsync()}");
			return await response.Content.ReadFromJsonAsync<SocialAccounts>();
		}

		public async Task DeleteSocialAccount(byte id)
		{
			try
			{
				// DeleteAsync does not throw on a non-success status, so the status is
				// checked here.
				var response = await httpClient.DeleteAsync($"api/SocialAccounts/{id}");
				if (!response.IsSuccessStatusCode)
					throw new Exception($"Http status code: {response.StatusCode} message: {await response.Content.ReadAsStringAsync()}");
			}
			catch (Exception)
			{

				throw;
			}
		}
	}
}
