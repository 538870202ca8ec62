/*
 * Client for screens and their claims per role and per user. It fetches one screen, lists screens
 * and a screen's claims, and assigns, updates or removes screen access for roles and users. Most
 * calls use HttpClientHelper. The two removals instead send a JSON PUT straight through HttpClient
 * and check the status themselves.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class ScreenService
	{
		private readonly HttpClient httpClient;
		private readonly HttpClientHelper httpClientHelper;
		public ScreenService(HttpClient httpClient, HttpClientHelper httpClientHelper)
		{
			this.httpClient = httpClient;
			this.httpClientHelper = httpClientHelper;
		}
		/// <summary>
		/// This is an expression-bodied call with no try block, so any failure surfaces from the
		/// helper unchanged.
		/// </summary>
		public async Task<ScreenViewModel> GetScreenbyid(int Id) =>
		await httpClientHelper.Get<ScreenViewModel>($"api/Screen/GetScreenbyid/{Id}",true);
		public async Task<IEnumerable<ClaimDto>> AddScreenToRole(UpdateRoleScreenDto updateRoleScreenDto)
		{
			try
			{
				// Assigning a screen to a role returns the resulting claims, so the caller can
				// refresh its view without a second read.
				return await httpClientHelper.Update<IEnumerable<ClaimDto>, UpdateRoleScreenDto>("api/Screen/AddScreenToRole", updateRoleScreenDto,true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemoveScreenFromRole(UpdateRoleScreenDto updateRoleScreenDto)
		{
			try
			{			 
				// Calls HttpClient directly, so a non-success status is raised explicitly
				// from the response before returning.
				var response = await httpClient.PutAsJsonAsync("api/Screen/REmoveScreenFromRole", updateRoleScreenDto);
				response.EnsureSuccessStatusCode();
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<IEnumerable<ClaimDto>> UpdateRoleScreenClaims(UpdateRoleScreenPerms updateUserScreenClaimsRequestDto)
		{
			try
			{
				return await httpClientHelper.Update<IEnumerable<ClaimDto>, UpdateRoleScreenPerms>("api/Screen/UpdateRoleScreenPerms", updateUserScreenClaimsRequestDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<IEnumerable<ClaimDto>> AddScreenToUser(AddScreenToUserRequestDto addScreenToUserRequestDto)
		{
			try
			{
				// Adding a screen to a user goes through the helper's Add on the bare api/Screen
				// path and returns the resulting claims.
				return await httpClientHelper.Add<IEnumerable<ClaimDto>, AddScreenToUserRequestDto>("api/Screen", addScreenToUserRequestDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemoveScreenFromUser(RemoveScreenFromUserRequestDto updateUserScreenCodeRequestDto)
		{
			try
			{
				// This follows the same pattern as role removal. EnsureSuccessStatusCode throws
				// HttpRequestException for any non-2xx status.
				var response = await httpClient.PutAsJsonAsync("/api/Screen/RemoveScreenFromUser",updateUserScreenCodeRequestDto);
				response.EnsureSuccessStatusCode();
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<IEnumerable<ScreenClaimDto>> GetScreenClaims(string ScreenCode)
		{
			try
			{
				// ScreenCode is appended exactly as given, without escaping.
				return await httpClientHelper.Get<IEnumerable<ScreenClaimDto>>("/api/Screen/Claims?ScreenCode=" + ScreenCode, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<PagedList<Screen>> GetScreens(PaginationParams ScreenParams)
		{
			try
			{
				// Only the escaped search string is sent; this URL carries no page number or page
				// size.
				return await httpClientHelper.Get<PagedList<Screen>>("api/Screen?SearchString=" + Uri.EscapeDataString(ScreenParams.SearchString ?? string.Empty), true);

			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<IEnumerable<ClaimDto>> UpdateUserScreenClaims(UpdateUserScreenClaimsRequestDto updateUserScreenClaimsRequestDto)
		{
			try
			{
				// This is the user counterpart of UpdateRoleScreenClaims, with its own body type
				// and endpoint.
				return await httpClientHelper.Update<IEnumerable<ClaimDto>, UpdateUserScreenClaimsRequestDto>("api/Screen/UpdateUserScreenPerms", updateUserScreenClaimsRequestDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}
	}
}
