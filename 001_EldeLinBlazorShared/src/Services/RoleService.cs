/*
 * Client for role management. It creates, updates, deletes and fetches roles, pages through them,
 * and lists, adds or removes a user's roles, plus it lists a department's roles. Every request
 * goes through HttpClientHelper with a relative URL. Failures are rethrown unchanged, except in
 * GetAllNonUserRoles, which has no handler and so lets them pass with the same effect.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class RoleService
	{
		private readonly HttpClient httpClient;
		private readonly HttpClientHelper httpClientHelper;

		public RoleService(HttpClient httpClient, HttpClientHelper httpClientHelper)
		{
			this.httpClient = httpClient;
			this.httpClientHelper = httpClientHelper;
		}

		public async Task<DetailedRoleDto> AddRole(CreateRoleRequestDto createRoleRequestDto)
		{
			try
			{
				// The helper's first type argument is the returned DetailedRoleDto, and the second
				// is the request body sent.
				return await httpClientHelper.Add<DetailedRoleDto, CreateRoleRequestDto>("api/Role", createRoleRequestDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<DetailedRoleDto> UpdateRole(UpdateRoleDetailsDto updateRoleDetailsDto)
		{
			try
			{
				return await httpClientHelper.Update<DetailedRoleDto, UpdateRoleDetailsDto>("api/Role", updateRoleDetailsDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<RoleDto> DeleteRole(int RoleId)
		{
			try
			{
				// The role id is placed in the path, and the deleted role comes back as a RoleDto.
				return await httpClientHelper.Delete<RoleDto>($"api/Role/{RoleId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<DetailedRoleDto> GetRole(int id)
		{
			try
			{
				return await httpClientHelper.Get<DetailedRoleDto>($"api/Role/{id}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// The detailed and plain role lists take the same paging parameters. Only the search text
		/// is escaped, and a null search becomes an empty value.
		/// </summary>
		public async Task<PagedList<DetailedRoleDto>> GetDetailedRoles(PaginationParams RoleParams)
		{
			try
			{
				return await httpClientHelper.Get<PagedList<DetailedRoleDto>>($"api/Role/DetailedRoles?SearchString={Uri.EscapeDataString(RoleParams.SearchString ?? string.Empty)}&PageNumber={RoleParams.PageNumber}&PageSize={RoleParams.PageSize}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<PagedList<RoleDto>> GetRoles(PaginationParams RoleParams)
		{
			try
			{
				return await httpClientHelper.Get<PagedList<RoleDto>>($"api/Role?SearchString={Uri.EscapeDataString(RoleParams.SearchString ?? string.Empty)}&PageNumber={RoleParams.PageNumber}&PageSize={RoleParams.PageSize}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<List<RoleDto>> GetAllNonUserRoles(int UserId)
		{
			// The user id goes in the path here, while GetUserRoles sends it as a query argument.
			return await httpClientHelper.Get<List<RoleDto>>($"api/Role/GetAllNonUserRoles/{UserId}", true);
		}

		public async Task<List<RoleDto>> GetUserRoles(int UserId)
		{
			try
			{
				return await httpClientHelper.Get<List<RoleDto>>($"api/Role/GetUserRoles?UserId={UserId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<RoleDto> RemoveRoleFromUser(UpdateUserRoleDto updateUserRoleDto)
		{
			try
			{
				// Removing and adding a user's role both go through Update with the same body
				// type; only the endpoint name differs.
				return await httpClientHelper.Update<RoleDto, UpdateUserRoleDto>("api/Role/RemoveRoleFromUser", updateUserRoleDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}

		public async Task<RoleDto> AddRoleToUser(UpdateUserRoleDto updateUserRoleDto)
		{
			try
			{
				return await httpClientHelper.Update<RoleDto, UpdateUserRoleDto>("api/Role/AddRoleToUser", updateUserRoleDto, true);
			}
			catch (Exception)
			{

				throw;
			}
		}
		public async Task<IEnumerable<RoleDto>> GetDepartmentRoles(int deptId)
		{
			try
			{
				// The query key is lower-case deptid, and the department id is sent as a plain
				// number.
				return await httpClientHelper.Get<IEnumerable<RoleDto>>($"api/Role/GetDepartmentRoles?deptid={deptId}", true);
			}
			catch (Exception)
			{
				throw;
			}
		}

	}
}
