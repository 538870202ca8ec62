/*
 * Layout for the user-management area. On first load it fetches the current user's modules and
 * redirects users who lack the "USRM" module, then loads the screens they may view there. Modules
 * come from SharedAuthService and decide the redirect, while Screens come from IAuthService for
 * "USRM". IsLoading stays true while these calls run.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace EldeLin.Blazor.Shared.Shared
{
    public partial class UserMLayout : LayoutComponentBase
    {
        #region Properties
        [Inject] public NavigationManager NavManager { get; set; }
        [Inject] public SharedAuthService SharedauthService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        public Dictionary<string, Module> Modules { get; set; }
        public Dictionary<string, string> Screens { get; set; }
        public bool IsLoading { get; set; }
        #endregion

        #region Methods
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading = true;
                Modules = await SharedauthService.GetUserModules();
                // A user with other modules but not USRM is sent to the ModuleCode of the first
                // dictionary entry.
                if (!Modules.ContainsKey("USRM") && Modules.Count != 0)
                {
                    NavManager.NavigateTo(Modules.FirstOrDefault().Value.ModuleCode);
                }
                // A user with no modules at all goes to the app's base path; the screens are still
                // requested afterwards.
                if (Modules.Count == 0)
                {
                    NavManager.NavigateTo("");
                }
                // Markup renders only once Screens is non-null. A throw anywhere above leaves it
                // null and the exception is passed on.
                Screens = await authService.GetViewableModuleScreen("USRM");
                IsLoading = false;
            }
            catch (Exception)
            {
                // The flag is cleared before rethrowing so the loading state is not left set after
                // a failure.
                IsLoading = false;
                throw;
            }
        }
        #endregion
    }
}
