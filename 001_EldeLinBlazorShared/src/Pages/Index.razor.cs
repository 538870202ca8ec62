/*
 * Renders the post-login home page: a header with a language switch, the active company and
 * default location names, and a logout button, then a welcome line with the user's name, a search
 * box and one tile per ERP module. OnInitializedAsync loads the layout mode, modules, claims,
 * dictionary, company and location, and sets Render last, so BuildRenderTree emits only the
 * trailing style block until that data is ready. Clicking a tile stores its code under
 * "ActiveModule" in local storage and navigates to it; a later visit whose stored code still
 * matches one of the user's modules is sent straight there. After the first render, CRM users get
 * a hub connection, which Logout closes before signing out.
 */
#pragma warning disable CS0108
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Globalization;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;

namespace EldeLin.Blazor.Shared.Pages
{
  /// <summary>
  /// The page is reachable at both the root and /HomePage, needs an authenticated user, and uses
  /// EmptyLayout instead of the default layout.
  /// </summary>
  [Layout(typeof(EmptyLayout))]

  [Route("/HomePage")]
  [Route("/")]
  [Authorize]
  public class Index : ComponentBase
  {
    /// <summary>
    /// Attribute added to every element this component emits; the logo and style markup strings
    /// repeat the same name literally, so changing it means changing them too.
    /// </summary>
    private const string ScopeAttribute = "b-decu5xk29a";

    [Inject]
    public NavigationManager navigationManager { get; set; }

    [Inject]
    public SharedAuthService authService { get; set; }
    [Inject]
    public IAuthService IAuthService { get; set; }
    [Inject]
    public ILocalStorageService localStorageService { get; set; }
    [Inject]
    public LanguageHelper languageHelper { get; set; }
    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; }
    [Inject]
    public CRMAgentHubService cRMAgentHubService { get; set; }
    [Inject]
    public CRMAgentsService cRMAgentsService { get; set; }
    /// <summary>
    /// The language switch navigates with this instance, while module selection and the redirect
    /// use navigationManager.
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Starts as an empty view so LocationName can be read before loading, and also when the user
    /// has no default location.
    /// </summary>
    public UserLocationAccessView userLocationAccessView { get; set; } = new UserLocationAccessView();

    /// <summary>
    /// Empty until initialization, which sets it to the supported cultures in a language other than
    /// the current one; under en-US this yields only "ar", so one switch button is drawn.
    /// </summary>
    private IEnumerable<CultureInfo> foreinCultures = Enumerable.Empty<CultureInfo>();
    private CultureInfo[] supportedCultures = new[]
    {
    new CultureInfo("en-US"),
    new CultureInfo("ar")
};
    public System.Security.Claims.ClaimsPrincipal User { get; set; } = new System.Security.Claims.ClaimsPrincipal();
    public bool ShowSimpleLayout { get; set; }
    public Dictionary<string, ViewModels.Module> Modules { get; set; }
    /// <summary>
    /// Count != 1, so it is true for zero modules as well as for two or more.
    /// </summary>
    public bool HasModules { get; set; }
    public bool HasCRMAccess { get; set; }
    public string rtl => languageHelper.IsRTL ? "rtl" : "";
    /// <summary>
    /// Empty until OnInitializedAsync swaps in english or arabic, which happens before Render is
    /// set, so the indexer lookups in BuildRenderTree find their keys.
    /// </summary>
    public Dictionary<string, string> ChosenDictionary { get; set; } = new Dictionary<string, string>();
    /// <summary>
    /// Keys are the English phrases used as lookups and values are what gets shown; both
    /// dictionaries must share every key the markup indexes. "Language" maps to the name of the
    /// other language, so the label names the switch target.
    /// </summary>
    public Dictionary<string, string> english = new()
    {
          { "Which component you would like to view?", "Which component you would like to view?" },
          { "Search", "Search" },
          {"The most exceptional Enterprise Resource Planning (ERP) system available in the GCC market.", "The most exceptional Enterprise Resource Planning (ERP) system available in the GCC market." },
          {"LogOut", "LogOut" },
          {"LogOut?", "Log Out?" },
          {"Cancel", "Cancel" },
          { "Language", "العربية" },
      { "Welcome,", "Welcome," },
      { "Are you certain you wish to proceed with the logout?", "Are you certain you wish to proceed with the logout?" },
{ "Which module within the Enterprise Resource Planning (ERP) system are you interested in accessing?","Which module within the Enterprise Resource Planning (ERP) system are you interested in accessing?" }
    };
    public Dictionary<string, string> arabic = new()
    {
{ "Which component you would like to view?","أي مكون ترغب في العرض؟" },
{ "Search","بحث" },
        { "The most exceptional Enterprise Resource Planning (ERP) system available in the GCC market."  ,".من أقوى أنظمة تخطيط موارد المؤسسات المتاحة في السوق الخليجي"},

        {"LogOut", "الخروج"},
        {"Cancel", "إلغاء"},
        {"LogOut?", "الخروج؟"},
           { "Language", "English" },
{ "Welcome,", "،مرحبًا" },
{ "Are you certain you wish to proceed with the logout?", "هل أنت متأكد من أنك ترغب في المضي قدما في الخروج?" },
{ "Which module within the Enterprise Resource Planning (ERP) system are you interested in accessing?","ما هي الوحدة النمطية داخل نظام تخطيط موارد المؤسسة التي ترغب في الوصول إليها؟" }
    };

    public CompaniesView companySetup { get; set; } = new CompaniesView();

    /// <summary>
    /// Each sequence number is fixed to its call site, and loop bodies reuse the same numbers on
    /// every pass; keep numbers unique per call site when editing so render diffing stays correct.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      // False until OnInitializedAsync finishes, so nothing that depends on User, Modules or
      // ChosenDictionary is built early.
      if (Render)
      {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "navigation-dashboard");
        builder.AddAttribute(2, ScopeAttribute);

        builder.OpenElement(3, "section");
        builder.AddAttribute(4, "class", "header");
        builder.AddAttribute(5, ScopeAttribute);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "header-container");
        builder.AddAttribute(8, ScopeAttribute);

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "header-container-logo");
        builder.AddAttribute(11, ScopeAttribute);
        builder.AddMarkupContent(12, "<img src=\"/XSeenLogo/XSEENLogo.svg\" alt=\"X SEEN\" height=\"50px\" width=\"auto\" b-decu5xk29a>\n");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "d-flex flex-row align-items-center gap-4");
        builder.AddAttribute(15, "style", "margin-top: 10px;");
        builder.AddAttribute(16, ScopeAttribute);

        // Because foreinCultures is a deferred Where, it is re-evaluated on every render against
        // the culture current at that moment.
        foreach (var culture in foreinCultures)
        {
          builder.OpenComponent<MdButton>(17);
          builder.AddAttribute(18, "IsWhite", true);
          // The foreach variable is scoped per iteration, so each button's callback keeps its own
          // culture; assigning Culture runs the setter that reloads the page.
          builder.AddAttribute(19, "OnClick", EventCallback.Factory.Create(this, () => { Culture = culture; }));
          builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
              content.AddContent(21, languageHelper.IsRTL ? "English" : "العربية")));
          builder.CloseComponent();
        }

        builder.OpenElement(22, "h3");
        builder.AddAttribute(23, "class", "default-cursor");
        builder.AddAttribute(24, ScopeAttribute);
        builder.AddContent(25, companySetup.CompanyName);
        builder.CloseElement();
        builder.AddMarkupContent(26, "\n");

        builder.OpenElement(27, "h3");
        builder.AddAttribute(28, "class", "default-cursor");
        builder.AddAttribute(29, ScopeAttribute);
        builder.OpenElement(30, "nobr");
        builder.AddAttribute(31, ScopeAttribute);
        builder.AddContent(32, userLocationAccessView.LocationName);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(33, "\n");

        builder.OpenComponent<MdButton>(34);
        // The button's Confirm flag is set, and its callback is the Logout method below.
        builder.AddAttribute(35, "OnClick", EventCallback.Factory.Create(this, Logout));
        builder.AddAttribute(36, "Confirm", true);
        builder.AddAttribute(37, "Color", MdButton.Colors.Red);
        builder.AddAttribute(38, "ChildContent", (RenderFragment)(content =>
            content.AddContent(39, ChosenDictionary["LogOut"])));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n\n");

        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "header-container-search " + (languageHelper.IsRTL ? "direction-rtl" : ""));
        builder.AddAttribute(43, ScopeAttribute);

        builder.OpenElement(44, "h1");
        builder.AddAttribute(45, "class", languageHelper.IsRTL ? "direction-rtl" : "");
        builder.AddAttribute(46, "style", "text-align: center;");
        builder.AddAttribute(47, ScopeAttribute);
        builder.AddContent(48, ChosenDictionary["Welcome,"]);
        builder.AddContent(49, " ");
        builder.OpenElement(50, "span");
        builder.AddAttribute(51, "style", "color: #f07124;");
        builder.AddAttribute(52, ScopeAttribute);
        // The name shown is the value of the first "unique_name" claim on the principal taken from
        // the cascading authentication state.
        builder.AddContent(53, User.Claims.FirstOrDefault(claim => claim.Type == "unique_name").Value);
        builder.CloseElement();
        builder.AddContent(54, ". ");
        builder.AddContent(55, ChosenDictionary["Which module within the Enterprise Resource Planning (ERP) system are you interested in accessing?"]);
        builder.CloseElement();
        builder.AddMarkupContent(56, "\n");

        builder.OpenComponent<SearchScreens>(57);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(58, "\n\n\n");

        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "body-container");
        builder.AddAttribute(61, ScopeAttribute);

        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "profile-lists");
        builder.AddAttribute(64, "style", languageHelper.IsRTL ? "direction: rtl;" : "");
        builder.AddAttribute(65, ScopeAttribute);

        if (Modules != null && Modules.Count > 0)
        {
          // Every module except "SUPT" is drawn here in dictionary order, and each tile's click
          // passes the dictionary key, so the support tile always comes last.
          foreach (var module in Modules.Where(v => v.Key != "SUPT"))
          {
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "profile");
            builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ModuleClicked(module.Key)));
            builder.AddAttribute(69, ScopeAttribute);
            builder.OpenElement(70, "img");
            builder.AddAttribute(71, "class", "profile-img");
            // ImageUrl is appended right after "/Modules", so it must carry its own leading slash;
            // for example "/hr.svg" gives "/Modules/hr.svg".
            builder.AddAttribute(72, "src", "/Modules" + module.Value.ImageUrl);
            builder.AddAttribute(73, "title", module.Value.ModuleName);
            builder.AddAttribute(74, ScopeAttribute);
            builder.CloseElement();
            builder.AddMarkupContent(75, "\n");
            builder.OpenElement(76, "p");
            builder.AddAttribute(77, "class", languageHelper.IsRTL ? "rtl-p" : "");
            builder.AddAttribute(78, ScopeAttribute);
            builder.AddContent(79, module.Value.ModuleName);
            builder.CloseElement();
            builder.CloseElement();
          }

          // The support tile passes the module's ModuleCode rather than the dictionary key, and it
          // prefixes the image path with "/Modules/", including the slash.
          if (Modules.ContainsKey("SUPT"))
          {
            var supportModule = Modules["SUPT"];
            string key = supportModule.ModuleCode;
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "profile");
            builder.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ModuleClicked(key)));
            builder.AddAttribute(83, ScopeAttribute);
            builder.OpenElement(84, "img");
            builder.AddAttribute(85, "class", "profile-img");
            builder.AddAttribute(86, "src", "/Modules/" + supportModule.ImageUrl);
            builder.AddAttribute(87, "title", supportModule.ModuleName);
            builder.AddAttribute(88, ScopeAttribute);
            builder.CloseElement();
            builder.AddMarkupContent(89, "\n");
            builder.OpenElement(90, "p");
            builder.AddAttribute(91, "class", languageHelper.IsRTL ? "rtl-p" : "");
            builder.AddAttribute(92, ScopeAttribute);
            builder.AddContent(93, supportModule.ModuleName);
            builder.CloseElement();
            builder.CloseElement();
          }
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
      }

      // This block is emitted even when Render is false, and it fixes the height of a dropdown
      // input wrapper.
      builder.AddMarkupContent(94, "<style b-decu5xk29a>\n    span.e-ddl.e-lib.e-input-group.e-control-container.e-control-wrapper.e-keyboard {\n        height: 4.55vh !important\n    }\n</style>");
    }

    protected override async Task OnInitializedAsync()
    {
      // ShowSimpleLayout decides whether module routes get the "Sme/" prefix, both in the redirect
      // below and in ModuleClicked.
      this.ShowSimpleLayout = (await this.authService.GetActiveUserCompany()).ShowSimpleLayout;


      //Check if the user has entered a module before, if not, redirect them to the module menu screen.
      var activeModule = await localStorageService.GetItemAsync<string>("ActiveModule");
      var IcomingModules = await authService.GetUserModules();
      // A stored "HR" that matches some module's ModuleCode navigates to "HR", or to "Sme/HR" in
      // simple layout. The method does not return after this, so the remaining loading steps still
      // run.
      if (!string.IsNullOrEmpty(activeModule) && IcomingModules.Any(kv => kv.Value.ModuleCode == activeModule))
        navigationManager.NavigateTo(ShowSimpleLayout ? $"Sme/{activeModule}" : activeModule);

      /* Authenticate User if page is loaded to setup dependent information*/
      var user = (await AuthStat).User;
      this.User = user;

      // Only "ar" selects the Arabic dictionary; any other language code falls back to English.
      ChosenDictionary = languageHelper.LangCode == "ar" ? arabic : english;


      companySetup = await authService.GetActiveUserCompany();
      var _UserLocationAccess = (await UserLocationAccessService.GetUserLocations(false)).ToList();
      // The location marked IsDefault is used; if none is marked, an empty view is used instead.
      userLocationAccessView = _UserLocationAccess.FirstOrDefault(v => v.IsDefault == true) ?? new UserLocationAccessView();
      if (Modules == null)
      {
        Modules = new Dictionary<string, ViewModels.Module>();
      }


      //Get User Modules
      Modules = IcomingModules;

      HasModules = Modules.Count != 1;
      Culture = CultureInfo.CurrentCulture;
      // Compares two-letter language names, so "en-US" and any other "en" culture count as the
      // same language.
      foreinCultures = supportedCultures.Where(x => x.TwoLetterISOLanguageName != CultureInfo.CurrentCulture.TwoLetterISOLanguageName);


      // CRM access depends only on whether some module has ModuleCode "CRM"; OnAfterRenderAsync
      // reads this flag.
      HasCRMAccess = IcomingModules.Any(kv => kv.Value.ModuleCode == "CRM");

      // Set last so the first full render sees all of the loaded state.
      Render = true;
    }

    /// <summary>
    /// Runs only on the first render. The agent info is fetched for every user, but the hub is
    /// connected only for CRM users with an agent record whose UserId is non-zero, and only if it
    /// is not already connected. Any exception is discarded, so the page stays up.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

      try
      {
        if (firstRender)
        {
          var CurrentAgent = await cRMAgentsService.GetSupportAgentInfo();
          if (HasCRMAccess && CurrentAgent != null && CurrentAgent?.UserId != 0)
          {
            if (!cRMAgentHubService.IsConnected)
              await cRMAgentHubService.Connect();

          }
        }

      }

      catch (Exception)
      {
      }
    }




    /// <summary>
    /// The getter always returns the thread's current culture. The setter does nothing when the
    /// value matches the current culture; otherwise it triggers a full page reload in the new
    /// language.
    /// </summary>
    private CultureInfo Culture
    {
      get => CultureInfo.CurrentCulture;
      set
      {
        // The cast to IJSInProcessRuntime succeeds only when JS runs in-process (WebAssembly); on
        // other hosts it throws, and the catch branch takes over.
        try
        {
          if (CultureInfo.CurrentCulture != value)
          {
            ((IJSInProcessRuntime)JSRuntime).InvokeVoid("cultureInfo.set", value.Name);
            NavigationManager.NavigateTo(NavigationManager.Uri, forceLoad: true);
          }
        }
        catch
        {
          if (CultureInfo.CurrentCulture != value)
          {
            // Stores the two-letter name, for example "en" for en-US, and not the full culture
            // name passed in the URL below.
            this.localStorageService.RemoveItemAsync("BlazorCulture");

            this.localStorageService.SetItemAsStringAsync("BlazorCulture", value.TwoLetterISOLanguageName);


            var uri = new Uri(NavigationManager.Uri)
            .GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
            var cultureEscaped = Uri.EscapeDataString(value.Name);
            var uriEscaped = Uri.EscapeDataString(uri);

            NavigationManager.NavigateTo(
                $"Culture/SetCulture?culture={cultureEscaped}&redirectUri={uriEscaped}",
                forceLoad: true);
          }
        }

      }
    }

    /// <summary>
    /// Supplied by the enclosing authentication state provider; OnInitializedAsync awaits it to get
    /// the signed-in principal.
    /// </summary>
    [CascadingParameter]
    protected Task<AuthenticationState> AuthStat { get; set; }
    public bool Render { get; set; }
    /// <summary>
    /// The stored value is what OnInitializedAsync compares against ModuleCode on later visits to
    /// redirect straight into the module.
    /// </summary>
    public async Task ModuleClicked(string module)
    {
      await localStorageService.SetItemAsStringAsync("ActiveModule", module);

      string navParam = ShowSimpleLayout ? $"Sme/{module}" : module;
      navigationManager.NavigateTo(navParam);
    }
    /// <summary>
    /// The CRM hub is disconnected before the auth service logs out, so the agent connection is not
    /// left open after sign-out.
    /// </summary>
    public async Task Logout()
    {
      if (cRMAgentHubService.IsConnected)
        await cRMAgentHubService.Disconnect();
      await IAuthService.Logout();
    }
  }
}
#pragma warning restore CS0108
