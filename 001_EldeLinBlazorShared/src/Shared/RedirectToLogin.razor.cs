/*
 * Navigates to the relative "Login" route on initialization, without forcing a reload or replacing
 * the history entry.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Shared
{
    public class RedirectToLogin : ComponentBase
    {
        [Inject]
        private NavigationManager navManager { get; set; }

        protected override void OnInitialized()
        {
            navManager.NavigateTo("Login",false,false);
        }
    }
}
