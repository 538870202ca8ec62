/*
 * Blazor component base that, on initialization, loads the user's permissions for four screen
 * codes and then dictionary 1 into string dictionaries for the markup, and navigates to
 * site-relative paths on request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Sales
{
    /// <summary>
    /// State of the sales dashboard: the view permissions of its four panels and the dictionary
    /// their titles and headers are read from.
    /// </summary>
    public class SalesDashboardBase : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Stays null until the last await of OnInitializedAsync finishes, so markup that renders
        /// earlier must check it for null.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; }

        /// <summary>
        /// Initialized empty so markup rendered before the permission calls return reads an empty
        /// dictionary, not null.
        /// </summary>
        public Dictionary<string, string> LUPR_Perms { get; set; } = new();
        public Dictionary<string, string> AAZIF_Perms { get; set; } = new();
        public Dictionary<string, string> LCPR_Perms { get; set; } = new();
        public Dictionary<string, string> TSPR_Perms { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            // Each call is awaited before the next starts, so the five requests run one after
            // another, not concurrently.
            LUPR_Perms = await authService.GetUserScreenPerms("LUPR");
            AAZIF_Perms = await authService.GetUserScreenPerms("AAZIF");
            LCPR_Perms = await authService.GetUserScreenPerms("LCPR");
            TSPR_Perms = await authService.GetUserScreenPerms("TSPR");
            PDictionary = await Dictionary.GetDictionary(1);
        }

        public void Link(string Link)
        {
            // A slash is prefixed, so Link("sales") navigates to "/sales".
            NavigationManager.NavigateTo("/" + Link);
        }
    }
}
