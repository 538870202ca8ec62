/*
 * Wraps the web API's permission endpoints for a Blazor client. It reads the claims of a role or a
 * user, reads their per-module summaries, and grants or revokes either single claims or whole
 * filtered sets of them. Each method builds a relative URL with query-string arguments and sends
 * it through the shared HttpClientHelper, which makes every request in this class. Each method
 * rethrows any failure unchanged, so callers receive the helper's exception as it was raised.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class PermissionService
	{
		private readonly HttpClient httpClient;
		private readonly HttpClientHelper httpClientHelper;

		public PermissionService(HttpClient httpClient, HttpClientHelper httpClientHelper)
		{
			this.httpClient = httpClient;
			this.httpClientHelper = httpClientHelper;
		}

		/// <summary>
		/// Only the search string is escaped, and a null search is sent as an empty value. Page
		/// number and size are formatted as plain numbers. For example, role 3 with search "a b",
		/// page 1 and size 10 gives Id=3&amp;SearchString=a%20b&amp;PageNumber=1&amp;PageSize=10.
		/// </summary>
		public async Task<List<ScreenDto>> GetRoleClaims(int RoleId, PaginationParams paginationParams)
		{
			try
			{
				return await httpClientHelper.Get<List<ScreenDto>>($"api/Permission/RolePerms?Id={RoleId}&SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
			}
			catch (Exception)
			{

				throw;
			}

		}

		public async Task<List<ClaimDto>> GetUserClaims(int userId)
		{
			try
			{
				return await httpClientHelper.Get<List<ClaimDto>>($"/api/Permission/UserPerms?UserId={userId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// ModuleCode is inserted without escaping, so its characters reach the query string
		/// exactly as given.
		/// </summary>
		public async Task<ClaimsSummary> GetUserClaimsSummary(int userId, string ModuleCode)
		{
			try
			{
				return await httpClientHelper.Get<ClaimsSummary>($"/api/Permission/UserPermSummary?UserId={userId}&ModuleCode={ModuleCode}", true);

			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<ClaimsSummary> GetRoleClaimsSummary(int roleId, string ModuleCode)
		{
			try
			{
				return await httpClientHelper.Get<ClaimsSummary>($"/api/Permission/RolePermSummary?RoleId={roleId}&ModuleCode={ModuleCode}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task AddPermToRole(int RoleId, int ClaimId)
		{
			try
			{
				await httpClientHelper.Update<bool>($"api/Permission/Role?RoleId={RoleId}&ClaimId={ClaimId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemovePermFromRole(int RoleId, int ClaimId)
		{
			try
			{
				// Granting and revoking one claim use the same URL; only the helper call, Update
				// versus Delete, tells the two requests apart.
				await httpClientHelper.Delete<bool>($"api/Permission/Role?RoleId={RoleId}&ClaimId={ClaimId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// A null ModuleCode or ClaimTypeId interpolates as an empty string. So AddAllPermToRole(5)
		/// requests api/Permission/Role/All?RoleId=5&amp;ModuleCode=&amp;ClaimTypeId=, and passing
		/// either filter narrows the request.
		/// </summary>
		public async Task AddAllPermToRole(int RoleId, string? ModuleCode = null, byte? ClaimTypeId = null)
		{
			try
			{
				await httpClientHelper.Update<bool>($"api/Permission/Role/All?RoleId={RoleId}&ModuleCode={ModuleCode}&ClaimTypeId={ClaimTypeId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemoveAllPermsFromRole(int RoleId, string? ModuleCode = null, byte? ClaimTypeId = null)
		{
			try
			{
				// Bulk removal goes through Update on a path ending in /Remove, not through Delete
				// as the single-claim removal does.
				await httpClientHelper.Update<bool>($"api/Permission/Role/All/Remove?RoleId={RoleId}&ModuleCode={ModuleCode}&ClaimTypeId={ClaimTypeId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task AddPermToUser(int UserId, int ClaimId)
		{
			try
			{
				await httpClientHelper.Update<bool>($"api/Permission/User?UserId={UserId}&ClaimId={ClaimId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task AddAllPermsToUser(int UserId, string? ModuleCode = null, byte? ClaimTypeId = null)
		{
			try
			{
				// Takes the same optional filters as the role variant, and nulls are sent as empty
				// query values in the same way.
				await httpClientHelper.Update<bool>($"api/Permission/User/All?UserId={UserId}&ModuleCode={ModuleCode}&ClaimTypeId={ClaimTypeId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemoveAllPermsFromUser(int UserId, string? ModuleCode = null, byte? ClaimTypeId = null)
		{
			try
			{
				await httpClientHelper.Update<bool>($"api/Permission/User/All/Remove?UserId={UserId}&ModuleCode={ModuleCode}&ClaimTypeId={ClaimTypeId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task RemovePermFromUser(int UserId, int ClaimId)
		{
			try
			{
				// This is the user counterpart of RemovePermFromRole: the same Delete call with
				// UserId in place of RoleId.
				await httpClientHelper.Delete<bool>($"api/Permission/User?UserId={UserId}&ClaimId={ClaimId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}
	}
}
