/*
 * Renders a header block with the product logo and, when the user has at least two modules, a row
 * of module links. OnInitializedAsync reads the "ActiveModule" entry from browser local storage,
 * and picks the blue logo variants when that entry equals "POS". It also loads the user's module
 * dictionary through the auth service, and both results drive the render. Clicking a module link
 * writes its code to that same storage entry, while double-clicking the logo area removes the
 * entry and goes to the root route. IsMinimized and the language helper's right-to-left flag only
 * switch CSS classes and which logo images appear.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Shared
{
    #region Blazor Generated

    public class TitleComp : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Class lists are built by concatenation, e.g. right-to-left and minimized gives
            // "company-name rtl unactive"; empty parts leave extra spaces, which class parsing
            // ignores.
            __builder.AddAttribute(1, "class", "company-name " + rtl + " " + (IsMinimized ? "unactive" : ""));
            __builder.AddAttribute(2, "b-koqty4pm9k");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToHome));
            __builder.AddAttribute(5, "class", "img-container " + rtl);
            __builder.AddAttribute(6, "b-koqty4pm9k");
            // HasModules is true for any module count other than one, including zero, and false
            // while Modules is null, so the small mark shows for those counts.
            if (HasModules)
            {
                __builder.OpenElement(7, "img");
                __builder.AddAttribute(8, "class", "mlogo " + rtl + " " + (IsMinimized ? "active" : "unactive"));
                __builder.AddAttribute(9, "src", IsPos
        ? "/XSeenLogo/XLogoBlue.svg"
        : "/XSeenLogo/XLogo.svg");
                __builder.AddAttribute(10, "b-koqty4pm9k");
                __builder.CloseElement();
            }
            // The full wordmark appears only when expanded; when minimized the small mark switches
            // from "unactive" to "active" instead.
            if (!IsMinimized)
            {
                __builder.OpenElement(11, "img");
                __builder.AddAttribute(12, "class", "fullLogo " + rtl);
                __builder.AddAttribute(13, "src", IsPos
        ? "/XSeenLogo/XSEENLogoBlue.svg" : "/XSeenLogo/XSEENLogo.svg");
                __builder.AddAttribute(14, "b-koqty4pm9k");
                __builder.CloseElement();
            }
            __builder.CloseElement();
            // The first render can run before OnInitializedAsync finishes its awaits, and Modules
            // is null then or after a failed load, so this null check guards the dictionary
            // access.
            if (Modules is not null && Modules.Count > 1)
            {
                __builder.OpenElement(15, "div");
                __builder.AddAttribute(16, "class", "modules " + rtl + " " + (IsMinimized ? "unactive" : ""));
                __builder.AddAttribute(17, "b-koqty4pm9k");
                // "SUPT" is filtered out here and appended after the loop, so it is always the
                // last link; other links go to BaseRoute + "/" + key, e.g. "/app" and "CRM" gives
                // "/app/CRM".
                foreach (var module in Modules.Where(v => v.Key != "SUPT"))
                {
                    __builder.OpenElement(18, "a");
                    __builder.AddAttribute(19, "href", BaseRoute + "/" + module.Key);
                    // The handler stores the key when the anchor is clicked, alongside the
                    // anchor's own href navigation; each iteration's module variable is a separate
                    // capture, so every link stores its own key.
                    __builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ModuleClicked(module.Key)));
                    __builder.AddAttribute(21, "class", "module " + (IsMinimized ? "unactive" : ""));
                    __builder.AddAttribute(22, "b-koqty4pm9k");
                    __builder.OpenElement(23, "img");
                    __builder.AddAttribute(24, "class", "Logo " + rtl);
                    __builder.AddAttribute(25, "src", "/Modules" + module.Value.ImageUrl);
                    __builder.AddAttribute(26, "title", module.Value.ModuleName);
                    __builder.AddAttribute(27, "b-koqty4pm9k");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(28, "\n                    ");
                    __builder.AddContent(29, module.Value.ModuleName);
                    __builder.CloseElement();
                }
                if (Modules.ContainsKey("SUPT"))
                {
                    // The code is copied into a local so the click lambda captures the value read
                    // at render time; this link stores ModuleCode rather than the dictionary key
                    // and uses the fixed "/SUPT" route instead of BaseRoute.
                    var ModuleCode = Modules["SUPT"].ModuleCode;
                    __builder.OpenElement(30, "a");
                    __builder.AddAttribute(31, "href", "/SUPT");
                    __builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ModuleClicked(ModuleCode)));
                    __builder.AddAttribute(33, "class", "module " + (IsMinimized ? "unactive" : ""));
                    __builder.AddAttribute(34, "b-koqty4pm9k");
                    __builder.OpenElement(35, "img");
                    __builder.AddAttribute(36, "class", "Logo " + rtl);
                    __builder.AddAttribute(37, "src", "/Modules/" + Modules["SUPT"].ImageUrl);
                    __builder.AddAttribute(38, "title", Modules["SUPT"].ModuleName);
                    __builder.AddAttribute(39, "b-koqty4pm9k");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(40, "\n                    ");
                    __builder.AddContent(41, Modules["SUPT"].ModuleName);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        #region Dependency Injection
        [Inject] public NavigationManager navigationManager { get; set; } = null!;
        [Inject] public SharedAuthService authService { get; set; } = null!;
        [Inject] public ILocalStorageService localStorageService { get; set; } = null!;
        #endregion Dependency Injection

        /// <summary>
        /// Null until OnInitializedAsync assigns it; keys are the strings used in link routes and
        /// filtered against "SUPT".
        /// </summary>
        public Dictionary<string, Module> Modules { get; set; } = null!;
        public bool HasModules { get; set; }

        #region Parameters
        [Inject]
        public LanguageHelper languageHelper { get; set; } = null!;
        [Parameter]
        public string BaseRoute { get; set; } = string.Empty;
        [Parameter]
        public string DashboardPath { get; set; } = null!;
        /// <summary>
        /// Yields "rtl" or an empty string, which is appended to class lists so styles can flip
        /// direction.
        /// </summary>
        public string rtl
        {
            get
            {
                return languageHelper.IsRTL ? "rtl" : "";
            }
        }
        [Parameter] public bool IsMinimized { get; set; }
        [Parameter] public bool DisbaleModuleSelection { get; set; }
        #endregion Parameters

        public bool IsPos { get; set; }
        #region Private Methods
        /// <summary>
        /// If either await throws, the remaining fields keep their defaults: IsPos false, Modules
        /// null, HasModules false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                var Module = await localStorageService.GetItemAsync<string>("ActiveModule");
                // An exact, case-sensitive comparison; an absent entry does not match, so the
                // default logos are used.
                IsPos = Module == "POS";
                Modules = await authService.GetUserModules();
                HasModules = Modules is { Count: not 1 };
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// The entry is cleared before navigating, so code reading it after the move to "/" finds
        /// no active module; forceLoad false keeps the navigation client-side.
        /// </summary>
        private async Task NavigateToHome()
        {
            await localStorageService.RemoveItemAsync("ActiveModule");
            navigationManager.NavigateTo("/", false);
        }

        /// <summary>
        /// Stores the raw string that the next OnInitializedAsync compares against "POS".
        /// </summary>
        public async Task ModuleClicked(string module)
        {
            await localStorageService.SetItemAsStringAsync("ActiveModule", module);
        }
        #endregion Private Methods
    }
    #endregion Blazor Generated
}
