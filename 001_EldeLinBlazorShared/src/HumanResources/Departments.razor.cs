/*
 * Serves /HR/Departments. It fetches the user's permissions for one screen code and shows the
 * departments component, with CallerId 2, only when a "VIEW" key is present. Otherwise it shows a
 * no-permission message.
 */
using EldeLin.Blazor.Shared.HumanResources;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.HumanResources
{
    [Authorize]
    [Layout(typeof(HumanResourcesLayout))]
    [Route("/HR/Departments")]
    public class Departments : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        public IAuthService authService { get; set; }
        public Dictionary<string, string> Perms { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perms is null until OnInitializedAsync finishes, so the first render is empty rather
            // than showing the denial message.
            if (Perms != null)
            {
                if (Perms.ContainsKey("VIEW"))
                {
                    builder.OpenComponent<DepartmentsComp>(0);
                    builder.AddAttribute(1, "CallerId", 2);
                    // The whole permission dictionary goes to the component, so it receives every
                    // key the service returned.
                    builder.AddAttribute(2, "Perms", Perms);
                    builder.CloseComponent();
                }
                else
                {
                    builder.AddMarkupContent(3, "<h4>You don't have permission to access this page</h4>");
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // The screen code is passed as it stands.
            Perms = await authService.GetUserScreenPerms("HDEP");
        }
    }
}
