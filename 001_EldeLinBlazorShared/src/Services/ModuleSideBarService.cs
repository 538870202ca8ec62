/*
 * Supplies the current user's side-bar menu entries. The full list is fetched once, and later
 * requests filter a cached copy by side-bar id. Adding and removing entries call the server first
 * and then adjust the cache, but only once the cache has been loaded.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// This service for sidebar module content  
    /// </summary>
    public class ModuleSideBarService
    {
        /// <summary>
        /// This is null until the first GetUserSideBar call. After that it holds the entries for
        /// every side bar for the lifetime of this instance.
        /// </summary>
        private List<SideBarParaClass> UserSideBar { get; set; } = null;
        public UserMenuViewModel SelectedUserMenu { get; set; } = null;
        private readonly HttpClientHelper httpClientHelper;

        public ModuleSideBarService(HttpClientHelper httpClientHelper)
        {
           this.httpClientHelper = httpClientHelper;
        }


        /// <summary>
        /// return list of menu modules for user depend on HR or CRM or Other Module from side bar side 
        /// </summary>
        public async Task<List<SideBarParaClass>> GetUserSideBar(byte SideBarId)
        {
            try
            {
                if (UserSideBar != null)
                {
                    // Once the cache is loaded, the server is not asked again, so each later call
                    // only filters the cached list.
                    return UserSideBar.Where(v => v.SideBarId == SideBarId).ToList();
                }
                else
                {
                    UserSideBar = await httpClientHelper.Get<List<SideBarParaClass>>("api/UserSideBar",true); 
                    return UserSideBar.Where(v => v.SideBarId == SideBarId).ToList();
                }
            }
            catch (Exception)
            {

                throw;
            }
        }


        /// <summary>
        /// Method to add menu item to side bar 
        /// </summary>
        public async Task AddSideBarItem(SideBarParaClass sideBarParaClass)
        {
            await httpClientHelper.Add<bool, SideBarParaClass>("api/UserSideBar", sideBarParaClass, true);
            // When the cache is still null, the local list is left alone.
            UserSideBar?.Add(sideBarParaClass);
        }

        public async Task RemoveSideBarItem(SideBarParaClass sideBarParaClass)
        {
            await httpClientHelper.Update<bool, SideBarParaClass>("api/UserSideBar/Remove", sideBarParaClass, true);
            // Removal matches on ModuleMenuId alone, so cached entries with that menu id are
            // dropped from every side bar; for example, menu 7 cached under side bars 1 and 2
            // disappears from both.
            UserSideBar?.RemoveAll(v => v.ModuleMenuId == sideBarParaClass.ModuleMenuId);
        }
    }
}
