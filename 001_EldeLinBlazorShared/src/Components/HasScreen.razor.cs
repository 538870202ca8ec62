/*
 * Guards a screen by its code. Each time parameters are set, it checks the cascaded Screens
 * dictionary for ReqScreenCode; if the key is absent, it navigates to RedirectRoute without a full
 * page reload.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.Components
{
    public class HasScreen : ComponentBase
    {
        [Inject]
        public NavigationManager navigationManager { get; set; }

        [CascadingParameter]
        public Dictionary<string, string> Screens { get; set; }

        [Parameter]
        public string ReqScreenCode { get; set; }

        [Parameter]
        public string RedirectRoute { get; set; } = string.Empty;


        protected override void OnParametersSet()
        {
            if (!Screens.ContainsKey(ReqScreenCode))
            {
                navigationManager.NavigateTo(RedirectRoute, false, false);
            }
        }
    }
}
