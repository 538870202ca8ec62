/*
 * Layout for purchase pages: on initialization it loads the user's module map from the auth
 * service and redirects users who lack the "PUR" module.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using Microsoft.JSInterop;
namespace EldeLin.Blazor.Shared.Purchase
{
    public partial class PurchaseLayout
    {

        [Inject] public NavigationManager NavManager { get; set; }
        [Inject] public SharedAuthService authService { get; set; }

        public Dictionary<string, ViewModels.Module> Modules;
        /// <summary>
        /// Set to true before the module lookup and cleared only after both redirect checks have
        /// run.
        /// </summary>
        public bool IsLoading { get; set; }
        protected override async Task OnInitializedAsync()
        {

            try
            {
                IsLoading = true;
                Modules = await authService.GetUserModules();
                // If the user has modules but no "PUR" key, the first entry's key is used as a
                // relative path. An empty map sends the user to the base address.
                if (!Modules.ContainsKey("PUR") && Modules.Count != 0)
                {
                    NavManager.NavigateTo(Modules.FirstOrDefault().Key, false);
                }
                if (Modules.Count == 0)
                    NavManager.NavigateTo("", false);
                IsLoading = false;

                
            }
            catch (Exception)
            {

                throw;
            }
        }
        [Inject] private IJSRuntime jsRunTime { get; set; }

        public bool SpinnerVisible { get; set; } = true;
    }
}
