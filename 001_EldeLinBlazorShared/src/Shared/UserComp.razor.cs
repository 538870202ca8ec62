/*
 * Shows the signed-in user's initial and name, a shortened active-location label, and options to
 * pick a location, log out and change the password. OnInitializedAsync awaits the cascaded
 * authentication state and keeps its principal in User, and until that completes nothing is
 * rendered. The markup sits in AuthorizeView's Authorized template, so it appears only for
 * authenticated users. UserLocationAccess reports a chosen location name through
 * OnLocationSetHandler, which abbreviates it into ActiveLocation. ChangePassword and the
 * ChangePassword component's VisibilityChanged callback share the Visibility flag as a two-way
 * binding.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.CRMServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Shared
{
   

    #region Blazor Generated
    public class UserComp : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // User stays null during the first render that happens while OnInitializedAsync
            // awaits, and also if reading the state fails, so the whole block is skipped then.
            if (User != null)
            {
                __builder.OpenComponent<AuthorizeView>(0);
                __builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)((context) => (__builder2) => {
                    __builder2.OpenElement(2, "div");
                    __builder2.AddAttribute(3, "class", "Comp-container");
                    __builder2.AddAttribute(4, "b-h8ak5wnwic");
                    __builder2.OpenElement(5, "div");
                    __builder2.AddAttribute(6, "class", "image");
                    __builder2.AddAttribute(7, "b-h8ak5wnwic");
                    // The avatar text is the first character of the "unique_name" claim; the
                    // null-conditional yields null content when that claim is absent.
                    __builder2.AddContent(8, User.Claims.FirstOrDefault((C) => C.Type == "unique_name")?.Value.Substring(0,1));
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(9, "\n                ");
                    __builder2.OpenElement(10, "div");
                    __builder2.AddAttribute(11, "class", "summ-info-container");
                    __builder2.AddAttribute(12, "b-h8ak5wnwic");
                    __builder2.OpenElement(13, "div");
                    __builder2.AddAttribute(14, "class", "Name");
                    __builder2.AddAttribute(15, "b-h8ak5wnwic");
                    __builder2.AddContent(16, User.Claims.FirstOrDefault((C) => C.Type == "unique_name")?.Value);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(17, "\n                    ");
                    __builder2.OpenElement(18, "div");
                    __builder2.AddAttribute(19, "class", "location-name");
                    __builder2.AddAttribute(20, "b-h8ak5wnwic");
                    // Empty until UserLocationAccess raises OnLocationSet.
                    __builder2.AddContent(21, ActiveLocation);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(22, "\n\n\n                ");
                    __builder2.OpenElement(23, "div");
                    __builder2.AddAttribute(24, "class", "options");
                    __builder2.AddAttribute(25, "b-h8ak5wnwic");
                    __builder2.OpenElement(26, "div");
                    __builder2.AddAttribute(27, "class", "option locations");
                    __builder2.AddAttribute(28, "b-h8ak5wnwic");
                    __builder2.OpenComponent<UserLocationAccess>(29);
                    // The callback is created with this component as receiver, so after
                    // OnLocationSetHandler runs the component re-renders and shows the new
                    // ActiveLocation.
                    __builder2.AddAttribute(30, "OnLocationSet", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, OnLocationSetHandler)));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(31, "\n                    ");
                    __builder2.OpenElement(32, "div");
                    __builder2.AddAttribute(33, "class", "option");
                    // Logout is wrapped as Func<Task>, so the event callback awaits the hub
                    // disconnect and the auth logout.
                    __builder2.AddAttribute(34, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(Logout)));
                    __builder2.AddAttribute(35, "b-h8ak5wnwic");
                    // The label text is chosen by the language helper's right-to-left flag; the
                    // change-password label below follows the same rule.
                    __builder2.AddContent(36, lang.IsRTL ? "تسجيل الخروج" : "Log Out");
                    __builder2.AddMarkupContent(37, "\n                        <i class=\"fa-solid fa-right-from-bracket\" b-h8ak5wnwic></i>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(38, "\n                    ");
                    __builder2.OpenElement(39, "div");
                    __builder2.AddAttribute(40, "class", "option");
                    // A synchronous handler; setting Visibility to true and the re-render that
                    // follows pass true into the nested ChangePassword component.
                    __builder2.AddAttribute(41, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action(ChangePassword)));
                    __builder2.AddAttribute(42, "b-h8ak5wnwic");
                    __builder2.AddContent(43, lang.IsRTL ? "تغيير كلمة المرور" : "Change Password");
                    __builder2.AddMarkupContent(44, "\n                        ");
                    __builder2.OpenComponent<ChangePassword>(45);
                    __builder2.AddAttribute(46, "Visibility", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Visibility));
                    // When the dialog reports a new visibility, this setter writes it back into
                    // Visibility; closing the dialog resets the flag, so a later click can open it
                    // again.
                    __builder2.AddAttribute(47, "VisibilityChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool>>(EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Visibility = __value, Visibility))));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
            }
        }
        #region Dependency Injection
        [Inject] public IAuthService authService { get; set; } = null!;
        [Inject] public NavigationManager navigationManager { get; set; } = null!;

        [Inject]
        public CRMAgentHubService cRMAgentHubService { get; set; } = null!;
        #endregion Dependency Injection

        #region Properties
        /// <summary>
        /// Supplied by an ancestor as a cascading value and awaited once in OnInitializedAsync.
        /// </summary>
        [CascadingParameter] protected Task<AuthenticationState> AuthStat { get; set; } = null!;
        #endregion Properties

        public ClaimsPrincipal User { get; set; } = null!;
        public string ActiveLocation { get; set; } = string.Empty;

        /// <summary>
        /// Bound two-way to the ChangePassword component; set true by ChangePassword and written
        /// back by the component's callback.
        /// </summary>
        public bool Visibility { get; set; }

        #region Override Methodes
        /// <summary>
        /// Any exception leaves User null, which keeps the render tree empty.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                var user = await AuthStat;
                this.User = user.User;
            }
            catch (Exception)
            {

            }
        }
        #endregion Override Methodes

        #region Private Methods
        /// <summary>
        /// Disconnect is called only while the CRM agent hub reports a connection; the auth service
        /// logout runs in both cases, after any disconnect completes.
        /// </summary>
        public async Task Logout()
        {
            if (cRMAgentHubService.IsConnected)
            {
                await cRMAgentHubService.Disconnect();

            }
            await authService.Logout();
        }

        public void OnLocationSetHandler(string LocationName)
        {
            // Names without a space are shown unchanged; otherwise the name is split on single
            // spaces.
            if (LocationName.Contains(" "))
            {
                var locationNameWords = LocationName.Split(" ");
                // Every word except the last shrinks to its first letter, empty words from
                // repeated spaces become empty strings, and the last word stays whole, joined by
                // dots: "North Main Store" gives "N.M.Store", "A  B" gives "A..B", and "Store "
                // gives "S.".
                ActiveLocation = string.Join(".", locationNameWords.Select((lw, Index)=> 
                Index != locationNameWords.Length - 1 ? lw.Length < 1 ? "" : lw.Substring(0, 1) : lw));
            }
            else
            {
                ActiveLocation = LocationName; 
            }
        }

        public void ChangePassword()
        {
            // Only opens the dialog; closing it is reported back through VisibilityChanged.
            Visibility = true;
        }
        #endregion Private Methods

        #region Parameters
        /// <summary>
        /// Supplies the right-to-left flag that selects between the two label languages.
        /// </summary>
        [Inject]
        private LanguageHelper lang { get; set; } = null!;

        #endregion Parameters
    }
    #endregion Blazor Generated
}
