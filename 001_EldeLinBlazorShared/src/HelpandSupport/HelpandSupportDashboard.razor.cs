/*
 * Builds the help and support landing page at /Supt as a hand-written render tree.
 * OnInitializedAsync loads the active company, the user's default location, the other cultures on
 * offer and a translated text dictionary, then sets Render so BuildRenderTree starts emitting the
 * dashboard. BuildDashboard lays out the header, the language buttons, the logout button and four
 * cards. BuildCard wires each card's click to NavigareToPage by card number. A language button
 * goes through the Culture setter, which reloads the page in the chosen culture.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.Toast;
using Blazored.Toast.Configuration;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.JSInterop;
using System.Globalization;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.HelpandSupport
{
    [Authorize]
    [Layout(typeof(EmptyLayout))]
    [Route("/Supt")]
    public class HelpandSupportDashboard : ComponentBase
    {
        /// <summary>
        /// Added as an empty attribute to every element and markup string this component emits, so
        /// the scoped style block at the end of BuildRenderTree matches only these elements.
        /// </summary>
        private const string CssScope = "b-8iiuifqrpc";

        [Inject]
        public NavigationManager navigationManager { get; set; }
        [Inject]
        public SharedAuthService authService { get; set; }
        [Inject]
        public IAuthService IAuthService { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorageService { get; set; }
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public IJSRuntime jSRuntime { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public CRMAgentHubService cRMAgentHubService { get; set; }

        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        /// <summary>
        /// Awaited in OnInitializedAsync to fill User with the signed-in principal.
        /// </summary>
        [CascadingParameter]
        protected Task<AuthenticationState> AuthStat { get; set; }
        public CompaniesView companySetup { get; set; }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Deferred query assigned in OnInitializedAsync, so it is re-evaluated against
        /// CultureInfo.CurrentCulture each time BuildDashboard enumerates it.
        /// </summary>
        IEnumerable<CultureInfo> foreinCultures = Enumerable.Empty<CultureInfo>();
        /// <summary>
        /// Cultures the language switch can offer; the current language is filtered out, so with
        /// two entries at most one button appears.
        /// </summary>
        CultureInfo[] supportedCultures = new CultureInfo[]
        {
            new CultureInfo("en-US"),
            new CultureInfo("ar")
        };

        public UserLocationAccessView userLocationAccessView { get; set; } = new UserLocationAccessView();
        public bool ShowSimpleLayout { get; set; }
        public bool HasModules { get; set; }
        public string rtl
        {
            get
            {
                if (languageHelper.IsRTL)
                    return "rtl";
                else return "";
            }
        }
        /// <summary>
        /// Gate for BuildRenderTree, set to true only as the last step of OnInitializedAsync; if
        /// any earlier step throws, the catch leaves it false and only the style block is rendered.
        /// </summary>
        public bool Render { get; set; }

        private CultureInfo Culture
        {
            get => CultureInfo.CurrentCulture;
            // Acts only when the value differs from the current culture, and both branches end in
            // a forced reload so the page restarts in the new culture. The cast to
            // IJSInProcessRuntime throws when the runtime is not in-process, which sends control
            // to the catch branch.
            set
            {
                try
                {
                    if (CultureInfo.CurrentCulture != value)
                    {
                        ((IJSInProcessRuntime)jSRuntime).InvokeVoid("cultureInfo.set", value.Name);
                        navigationManager.NavigateTo(navigationManager.Uri, forceLoad: true);
                    }
                }
                catch
                {
                    // Fallback path: stores the two-letter name under "BlazorCulture" in local
                    // storage, then sends the browser to the Culture/SetCulture endpoint with the
                    // culture and the current path and query.
                    if (CultureInfo.CurrentCulture != value)
                    {
                        localStorageService.RemoveItemAsync("BlazorCulture");
                        localStorageService.SetItemAsStringAsync("BlazorCulture", value.TwoLetterISOLanguageName);
                        var uri = new Uri(navigationManager.Uri)
                        .GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
                        // Example: value "ar" on page "/Supt" gives
                        // "Culture/SetCulture?culture=ar&redirectUri=%2FSupt", since
                        // EscapeDataString escapes the slash as well.
                        var cultureEscaped = Uri.EscapeDataString(value.Name);
                        var uriEscaped = Uri.EscapeDataString(uri);

                        navigationManager.NavigateTo(
                             $"Culture/SetCulture?culture={cultureEscaped}&redirectUri={uriEscaped}",
                             forceLoad: true);
                    }
                }
            }
        }

        public ClaimsPrincipal User { get; set; } = new ClaimsPrincipal();

        protected override async Task OnInitializedAsync()
        {
            try
            {

                ShowSimpleLayout = (await authService.GetActiveUserCompany()).ShowSimpleLayout;
                User = (await AuthStat).User;
                var modules = await authService.GetUserModules();
                companySetup = await authService.GetActiveUserCompany();
                var UserLocations = (await UserLocationAccessService.GetUserLocations(false)).ToList();
                // Falls back to an empty view when no location is marked default, so reading
                // LocationName during render does not dereference null.
                userLocationAccessView = UserLocations.FirstOrDefault(v => v.IsDefault) ?? new UserLocationAccessView();
                Culture = CultureInfo.CurrentCulture;
                // Example: with current culture en-US, the "en" entry is dropped and only "ar"
                // remains, giving one language button.
                foreinCultures = supportedCultures.Where(x => x.TwoLetterISOLanguageName != CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                // The dictionary must hold every key the renderer and NavigareToPage index, such
                // as "Logout", "Coming Soon", the card titles and the two header sentences; the
                // indexer throws KeyNotFoundException for a missing key.
                langDictionary = await dictionaryService.GetDictionary(311);
                Render = true;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Disconnects the CRM agent hub first, and only while it reports a connection, then logs
        /// out through the auth service.
        /// </summary>
        public async Task Logout()
        {
            if (cRMAgentHubService.IsConnected)
            {
                await cRMAgentHubService.Disconnect();
            }
            await IAuthService.Logout();
        }

        /// <summary>
        /// Card numbers match the BuildCard calls in BuildDashboard, 1 to 4; any other number falls
        /// through the switch and does nothing.
        /// </summary>
        public async Task NavigareToPage(int CardNumber)
        {
            switch (CardNumber)
            {
                case 1: //Home Page
                    // Removes the stored "ActiveModule" entry before going to the home page.
                    await localStorageService.RemoveItemAsync("ActiveModule");
                    navigationManager.NavigateTo($"/HomePage");
                    break;
                case 2: //My Tickets
                    navigationManager.NavigateTo($"/Supt/SupportTicket");
                    break;

                case 3: //Live Chat
                    toastService.ShowInfo(langDictionary["Coming Soon"]);
                    break;

                case 4://FAQs
                    navigationManager.NavigateTo($"/Supt/FAQs");
                    break;
            }
        }

        /// <summary>
        /// The dashboard is passed to Perm as ChildContent; the lambda ignores its dictionary
        /// argument and returns BuildDashboard. The style block uses sequence 119, above the
        /// highest number BuildDashboard uses (118), and is emitted whether or not Render is set.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Render)
            {
                builder.OpenComponent<Perm>(0);
                builder.AddAttribute(1, "Redirect", true);
                builder.AddAttribute(2, "RedirectRoute", "");
                builder.AddAttribute(3, "ScreenCode", "SUPHOM");
                builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => BuildDashboard));
                builder.CloseComponent();
            }
            builder.AddMarkupContent(119, "<style " + CssScope + ">\n    span.e-ddl.e-lib.e-input-group.e-control-container.e-control-wrapper.e-keyboard {\n        height: 4.55vh !important\n    }\n\n</style>");
        }

        private void BuildDashboard(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "section");
            builder.AddAttribute(6, "class", "navigation-dashboard");
            builder.AddAttribute(7, CssScope);

            builder.OpenElement(8, "section");
            builder.AddAttribute(9, "class", "header");
            builder.AddAttribute(10, CssScope);

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "header-container");
            builder.AddAttribute(13, CssScope);

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "header-container-logo");
            builder.AddAttribute(16, CssScope);
            builder.AddMarkupContent(17, "<img src=\"/GalneZaLogo/GALNEZALogo.svg\" alt=\"X SEEN\" height=\"50\" width=\"auto\" " + CssScope + ">");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "d-flex flex-row align-items-center gap-4");
            builder.AddAttribute(20, "style", "margin-top: 10px;");
            builder.AddAttribute(21, CssScope);

            // One MdButton per foreign culture. Each lambda captures its own loop variable, so a
            // click assigns that culture to the Culture setter. The label depends on IsRTL, not on
            // the culture: in right-to-left mode it reads "English", otherwise the Arabic name.
            foreach (var culture in foreinCultures)
            {
                builder.OpenComponent<MdButton>(22);
                builder.AddAttribute(23, "IsWhite", true);
                builder.AddAttribute(24, "OnClick", EventCallback.Factory.Create(this, () => { Culture = culture; }));
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(content =>
                    content.AddContent(26, languageHelper.IsRTL ? "English" : "العربية")));
                builder.CloseComponent();
            }

            builder.OpenElement(27, "h3");
            builder.AddAttribute(28, "class", "default-cursor");
            builder.AddAttribute(29, CssScope);
            // companySetup is assigned in OnInitializedAsync before Render becomes true, so it is
            // set whenever this runs.
            builder.AddContent(30, companySetup.CompanyName);
            builder.CloseElement();

            builder.OpenElement(32, "h3");
            builder.AddAttribute(33, "class", "default-cursor");
            builder.AddAttribute(34, CssScope);
            builder.OpenElement(35, "nobr");
            builder.AddAttribute(36, CssScope);
            builder.AddContent(37, userLocationAccessView.LocationName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MdButton>(39);
            builder.AddAttribute(40, "OnClick", EventCallback.Factory.Create(this, Logout));
            builder.AddAttribute(41, "Confirm", true);
            builder.AddAttribute(42, "Color", MdButton.Colors.Red);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(content =>
                content.AddContent(44, langDictionary["Logout"])));
            builder.CloseComponent();

            // Closes the button row opened at sequence 18, then the logo container opened at 14.
            builder.CloseElement();
            builder.CloseElement();

            // The search block sits inside header-container; the three closes after it end this
            // block, header-container and the header section, in that order.
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "header-container-search " + (languageHelper.IsRTL ? "direction-rtl" : ""));
            builder.AddAttribute(48, CssScope);

            builder.OpenElement(49, "h1");
            builder.AddAttribute(50, "class", languageHelper.IsRTL ? "direction-rtl" : "");
            builder.AddAttribute(51, "style", "text-align: center;");
            builder.AddAttribute(52, CssScope);
            builder.AddContent(53, langDictionary["Get the support you need!"]);
            builder.CloseElement();

            builder.OpenElement(55, "h1");
            builder.AddAttribute(56, "class", languageHelper.IsRTL ? "direction-rtl" : "");
            builder.AddAttribute(57, "style", "text-align: center;");
            builder.AddAttribute(58, CssScope);
            builder.AddContent(59, langDictionary["On our Help and Support page, you can create a ticket, chat live with our team, or find answers in our FAQ section."]);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "body-container");
            builder.AddAttribute(63, CssScope);

            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "profile-lists");
            builder.AddAttribute(66, "style", languageHelper.IsRTL ? "direction: rtl;" : "");
            builder.AddAttribute(67, CssScope);

            // Each card uses nine sequence numbers, sequence through sequence+8. Starting blocks
            // ten apart gives 68–76, 78–86, 88–96 and 98–106, which never overlap and stay below
            // the toast host at 108.
            BuildCard(builder, 68, 1, "/Modules/Home-HelpAndSupport-v2.png", "Home");
            BuildCard(builder, 78, 2, "/Modules/Ticket-HelpAndSupport.png", "Support Ticket");
            BuildCard(builder, 88, 3, "/Modules/Chat-HelpAndSupport.png", "Live Chat");
            BuildCard(builder, 98, 4, "/Modules/FAQ-HelpAndSupport.png", "Frequently Asked Questions");

            // Closes profile-lists, then body-container, then the outer navigation-dashboard
            // section, so the toast host renders after the dashboard section.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<BlazoredToasts>(108);
            builder.AddAttribute(109, "Position", Blazored.Toast.Configuration.ToastPosition.TopCenter);
            builder.AddAttribute(110, "Timeout", 10);
            builder.AddAttribute(111, "IconType", IconType.Material);
            builder.AddAttribute(112, "SuccessClass", "success-toast-override");
            builder.AddAttribute(113, "SuccessIcon", "fa fa-thumbs-up");
            builder.AddAttribute(114, "WarningIcon", "fa fa-exclamation-triangle");
            builder.AddAttribute(115, "InfoIcon", "fa fa-info-circle");
            builder.AddAttribute(116, "ErrorIcon", "fa fa-bug");
            builder.AddAttribute(117, "ShowCloseButton", true);
            builder.AddAttribute(118, "ShowProgressBar", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one clickable card with an image and a translated title. titleKey must exist in
        /// langDictionary. Callers must leave nine free sequence numbers starting at sequence.
        /// </summary>
        private void BuildCard(RenderTreeBuilder builder, int sequence, int cardNumber, string image, string titleKey)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "profile");
            // cardNumber is a method parameter, so each card's lambda keeps its own number and the
            // click reaches the matching NavigareToPage case.
            builder.AddAttribute(sequence + 2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigareToPage(cardNumber)));
            builder.AddAttribute(sequence + 3, CssScope);
            builder.AddMarkupContent(sequence + 4, "<img class=\"profile-img\" src=\"" + image + "\" " + CssScope + ">");
            builder.OpenElement(sequence + 5, "p");
            // In right-to-left mode the title gets the "rtl-p" class; otherwise the class is
            // empty.
            builder.AddAttribute(sequence + 6, "class", languageHelper.IsRTL ? "rtl-p" : "");
            builder.AddAttribute(sequence + 7, CssScope);
            builder.AddContent(sequence + 8, langDictionary[titleKey]);
            builder.CloseElement();
            builder.CloseElement();
        }

    }
}
