/*
 * Calls the module endpoints of the web API to list modules and to add, activate or deactivate
 * them for a user or a role. Each method builds a route, hands it to HttpClientHelper together
 * with any request DTO and a true flag, and returns the deserialized result. The raw HttpClient is
 * stored, but the methods use only the helper. The try/catch blocks rethrow unchanged, so helper
 * exceptions reach callers as they are. No state is kept between calls.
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
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
    public class ModuleService
    {
        private readonly HttpClient httpClient;
        private readonly HttpClientHelper httpClientHelper;

        public ModuleService(HttpClient httpClient,HttpClientHelper httpClientHelper)
        {
            this.httpClient = httpClient;
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<UserModuleDto> ActivateUserModule(UpdateUserModulesRequestDto updateUserModulesRequestDto)
        {
            try
            {
               // Activation goes through the helper's Update call on the ActivateUserModule route,
               // and the reply is read as the single changed user module.
               return (await httpClientHelper.Update<UserModuleDto, UpdateUserModulesRequestDto>("api/Module/ActivateUserModule" ,updateUserModulesRequestDto,true));

               }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<List<UserModuleDto>> AddModuleToUser(UpdateUserModulesRequestDto updateUserModulesRequestDto)
        {
            try
            {
                // Adding goes through the helper's Add call, and the reply is read as a list of
                // UserModuleDto rather than as a single item.
                return (await httpClientHelper.Add<List<UserModuleDto>,UpdateUserModulesRequestDto>("api/Module", updateUserModulesRequestDto, true));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<UserModuleDto> DeactivateUserModule(UpdateUserModulesRequestDto updateUserModulesRequestDto)
        {
            try
            {
               // User deactivation uses the DisableUserModule route, whereas the role counterpart
               // below uses DeactivateRoleModule.
               return await httpClientHelper.Update<UserModuleDto, UpdateUserModulesRequestDto>("api/Module/DisableUserModule" ,updateUserModulesRequestDto ,true);
            }
            catch (Exception)
            {

                throw;
            }
        }


        public  async Task<PagedList<Module>> GetModules(PaginationParams paginationParams)
        {
            try
            {
                // A null SearchString is sent as empty, and the value is escaped; for example a
                // search of "hr sales" goes out as "hr%20sales", so the space cannot break the
                // query.
                return await httpClientHelper.Get<PagedList<Module>>($"api/Module?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);

            }
            catch (Exception)
            {

                throw;
            }
        }

        public async Task<List<NonUserModuleView>> GetAllNonUserModules(int UserId)
        {
            // There is no try block, so helper exceptions pass straight to the caller. The user id
            // is sent as the last path segment.
            return await httpClientHelper.Get<List<NonUserModuleView>>($"api/Module/GetAllNonUserModules/{UserId}" ,true);

        }
        public async Task<List<NonRoleModuleView>> GetAllNonRoleModules(int RoleId)
        {
            return await httpClientHelper.Get<List<NonRoleModuleView>>($"api/Module/GetAllNonRoleModules/{RoleId}" ,true);

         }

        public async Task<List<UserModuleDto>> GetUserModules(int userId)
        {
            try
            {
               // The user id is passed as a path segment here, whereas GetRoleModules sends the
               // role id as a query value.
               return (await httpClientHelper.Get<List<UserModuleDto>>($"/api/Module/{userId}", true));

               }
            catch (Exception)
            {

                throw;
            }
        }


        public async Task<List<RoleModuleDto>> GetRoleModules(int RoleId)
        {
            try
            {
                return (await httpClientHelper.Get<List<RoleModuleDto>>($"api/Module/GetRoleModules?RoleId={RoleId}",true));
            }
            catch (Exception)
            {

                throw;
            }
        }


        public async Task<RoleModuleDto> ActivateRoleModule(UpdateRoleModuleRequestDto updateRoleModuleRequestDto)
        {
            try
            {
               // Role activation and deactivation send the same request DTO type and differ only
               // in their route.
               return await  httpClientHelper.Update<RoleModuleDto, UpdateRoleModuleRequestDto>("api/Module/ActivateRoleModule",updateRoleModuleRequestDto,true);

              }
            catch (Exception)
            {

                throw;
            }
        }

        public async Task<RoleModuleDto> DeactivateRoleModule(UpdateRoleModuleRequestDto updateRoleModuleRequestDto)
        {
            try
            {
                return await httpClientHelper.Update<RoleModuleDto, UpdateRoleModuleRequestDto>("api/Module/DeactivateRoleModule", updateRoleModuleRequestDto, true);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public async Task<List<RoleModuleDto>> AddRoleModule(UpdateRoleModuleRequestDto updateRoleModuleRequestDto)
        {
            try
            {
                // Unlike AddModuleToUser, adding to a role goes through the helper's Update call,
                // and the reply is read as a list of RoleModuleDto.
                return (await httpClientHelper.Update<List<RoleModuleDto>,UpdateRoleModuleRequestDto>("api/Module/AddModuleToRole", updateRoleModuleRequestDto, true));
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
