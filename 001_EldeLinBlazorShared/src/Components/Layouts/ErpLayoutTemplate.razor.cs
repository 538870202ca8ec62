/*
 * Renders an ERP page shell: a header with the current module's logo and title, an optional
 * cashier switch, the company, culture, user and notification widgets and a menu toggle, then a
 * sidebar of user-pinned menu items that accepts drag-and-drop, then the page body, followed by
 * inline style blocks coloured by MainMenuColor and mirrored for right-to-left languages.
 * OnInitializedAsync loads the user's modules, restores the minimized flag from local storage and
 * resolves the cashier address, and only then sets IsRender, so the shell is drawn once its data
 * exists. OnParametersSetAsync reloads the pinned items and screens whenever ModuleName changes.
 * The drag handlers, the remove callback and Minimize update local fields first and then persist
 * through moduleSideBarService or local storage.
 */
using Blazored.LocalStorage;

using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;

using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using EldeLin.Blazor.Shared.helper;
using Microsoft.JSInterop;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.Components.Layouts;

/// <summary>
/// Markup is built by hand in BuildRenderTree, so each sequence number is a constant tied to its
/// call site; Blazor's diffing matches elements by these numbers, and new elements need their own
/// unused numbers.
/// </summary>
public class ErpLayoutTemplate : ComponentBase
{
    #region Dependencies
    /// <summary>
    /// Its IsRTL flag drives the rtl class, the cashier button label and the left/right swaps in
    /// the generated CSS.
    /// </summary>
    [Inject]
    public LanguageHelper languageHelper { get; set; }

    [Inject]
    private IConfiguration Configuration { get; set; }

    [Inject]
    private NavigationManager _NavigationManager { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// Supplies the pinned sidebar items for a SideBarId, holds the menu being dropped in
    /// SelectedUserMenu, and persists additions and removals.
    /// </summary>
    [Inject]
    public ModuleSideBarService moduleSideBarService { get; set; }

    /// <summary>
    /// Source of the Screens dictionary, loaded each time ModuleName changes.
    /// </summary>
    [Inject]
    public IAuthService authService { get; set; }

    /// <summary>
    /// Supplies the Modules dictionary, read once in OnInitializedAsync.
    /// </summary>
    [Inject]
    public SharedAuthService sharedAuthService { get; set; }
    #endregion

    #region Parameters
    /// <summary>
    /// Inserted verbatim after "background-image:" and "background:" in inline styles and CSS
    /// rules, so it must be a complete CSS image value such as a gradient.
    /// </summary>
    [Parameter] public string MainMenuColor { get; set; }

    /// <summary>
    /// Key into Modules; a change reloads sidebar and screens, and "POS" in any letter case shows
    /// the cashier button.
    /// </summary>
    [Parameter] public string ModuleName { get; set; }

    [Parameter] public string DropDownLink { get; set; }

    [Parameter] public RenderFragment MainMenu { get; set; }

    [Parameter] public RenderFragment SideBar { get; set; }

    /// <summary>
    /// Passed to GetUserSideBar and stamped on newly dropped items; a change to this alone, with
    /// ModuleName unchanged, does not reload the sidebar.
    /// </summary>
    [Parameter] public byte SideBarId { get; set; }

    [Parameter] public bool ShowNotifications { get; set; }

    [Parameter] public RenderFragment Body { get; set; }
    #endregion

    #region Misc
    public Dictionary<string, string> Screens { get; set; }
    /// <summary>
    /// Null until OnInitializedAsync completes; BuildRenderTree reads it only after IsRender is
    /// set.
    /// </summary>
    public Dictionary<string, Module> Modules { get; set; }

    /// <summary>
    /// Yields "rtl" or an empty string, appended to class lists, so in left-to-right mode classes
    /// just carry a trailing space.
    /// </summary>
    public string rtl { get { return languageHelper.IsRTL ? "rtl" : ""; } }

    /// <summary>
    /// ModuleName of the last reload; it starts null, so a first ModuleName of null loads nothing.
    /// </summary>
    public string PrevModuleName { get; set; }

    /// <summary>
    /// Tracked by the main menu's mouseover and mouseout so Unfocus can keep the menu open while
    /// the pointer is on it.
    /// </summary>
    public bool HoveringOverMenu { get; set; }

    public bool IsDragedOver { get; set; }

    /// <summary>
    /// Net count of dragenter minus dragleave events, because entering a child element fires its
    /// own enter and leave; for example enter sidebar (1), enter child (2), leave sidebar (1) keeps
    /// the feedback visible until the count reaches 0.
    /// </summary>
    public int Counter { get; set; }
    /// <summary>
    /// Controls the display of .tabs only inside the max-width 900px style block.
    /// </summary>
    public bool ShowMenus { get; set; }

    /// <summary>
    /// False until OnInitializedAsync finishes; while false only the style blocks render.
    /// </summary>
    public bool IsRender { get; set; }
    /// <summary>
    /// Pinned items for the current module, changed locally and mirrored to the service by
    /// HandleDrop and RemoveSideBarItem.
    /// </summary>
    public List<SideBarParaClass> SideBar2 { get; set; } = new();
    public string PosAddress { get; set; } = string.Empty;
    /// <summary>
    /// Default true is used and saved when local storage has no "IsMinimized" entry.
    /// </summary>
    public bool IsMinimized { get; set; } = true;
    #endregion

    #region Rendering
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The guard keeps Modules, which is still null before initialization ends, from being
        // queried.
        if (IsRender)
        {
            builder.OpenElement(0, "div");
            // Example: left-to-right and minimized gives "page notifications_on  unactive".
            builder.AddAttribute(1, "class", "page notifications_on " + rtl + " " + (IsMinimized ? "unactive" : ""));
            builder.OpenComponent<Spinner.Spinner>(2);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            // A tabindex of 0 makes the div focusable, which it needs for onblur to fire at all.
            builder.AddAttribute(4, "tabindex", "0");
            builder.AddAttribute(5, "class", "main-menu " + rtl);
            builder.AddAttribute(6, "style", "background-image:" + MainMenuColor);
            builder.AddAttribute(7, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, Unfocus));
            builder.AddAttribute(8, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => { HoveringOverMenu = true; }));
            builder.AddAttribute(9, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => { HoveringOverMenu = false; }));

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "menu " + rtl);
            builder.OpenComponent<Shared.TitleComp>(12);
            builder.AddAttribute(13, "DashboardPath", ModuleName);
            builder.AddAttribute(14, "IsMinimized", IsMinimized);
            builder.CloseComponent();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "ModuleName");
            Module module = null;
            // When ModuleName is empty or not a key, navigation to /HomePage is requested but
            // rendering continues with module null, so no logo is drawn and the title is empty.
            if (!string.IsNullOrEmpty(ModuleName) && Modules.Any(x => x.Key == ModuleName))
                module = Modules.FirstOrDefault(x => x.Key == ModuleName).Value;
            else
                _NavigationManager.NavigateTo("/HomePage");
            // Adds a leading slash when missing: "img/a.png" and "/img/a.png" both end as src
            // "/Modules/img/a.png".
            var imageUrl = string.IsNullOrEmpty(module?.ImageUrl)
                ? string.Empty
                : module.ImageUrl.StartsWith("/") ? module.ImageUrl : "/" + module.ImageUrl;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                builder.OpenElement(17, "img");
                builder.AddAttribute(18, "width", "30");
                builder.AddAttribute(19, "class", "Logo " + rtl);
                builder.AddAttribute(20, "src", "/Modules" + imageUrl);
                builder.AddAttribute(21, "title", module.ModuleName);
                builder.CloseElement();
            }
            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "ModuleTitle");
            builder.AddContent(24, module?.ModuleName);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddContent(25, MainMenu);
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "menu");
            // ToUpper makes "pos" and "Pos" match too; a null ModuleName compares as null and
            // shows no button.
            if (ModuleName?.ToUpper() == "POS")
            {
                builder.OpenComponent<inputs.MdButton>(28);
                builder.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, GoToPos));
                builder.AddAttribute(30, "IconClass", "fa-solid fa-desktop");
                builder.AddAttribute(31, "Color", inputs.MdButton.Colors.White);
                // Arabic label in right-to-left mode, English otherwise.
                builder.AddAttribute(32, "ChildContent", (RenderFragment)(content =>
                    content.AddContent(33, languageHelper.IsRTL ? "التبديل إلى الفوترة" : "Switch To Cashier")));
                builder.CloseComponent();
            }
            builder.OpenComponent<Shared.Companyswitcher>(34);
            builder.CloseComponent();
            builder.OpenComponent<Shared.CultureSwitcher>(35);
            builder.CloseComponent();
            builder.OpenComponent<Shared.UserComp>(36);
            builder.CloseComponent();
            builder.OpenComponent<NotificationIcon>(37);
            builder.CloseComponent();
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "fabars");
            // Toggles ShowMenus, which only affects layout at widths up to 900px.
            builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleToggle));
            builder.OpenElement(41, "i");
            builder.AddAttribute(42, "class", "fabar fa-solid fa-bars fa-3x");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "sidebar " + (IsMinimized ? "unactive" : ""));
            // Cancelling dragover is what lets the browser accept a drop here; without it ondrop
            // never fires.
            builder.AddAttribute(45, "ondragover", "event.preventDefault();");
            builder.AddAttribute(46, "ondragstart", "event.dataTransfer.setData('', event.target.id);");
            builder.AddAttribute(47, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, HandleDrop));
            builder.AddAttribute(48, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragEnter));
            builder.AddAttribute(49, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, HandleDragLeave));

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "column " + rtl);
            builder.AddContent(52, SideBar);
            // Each pinned item becomes a NavItemComp whose remove callback receives that item; the
            // fixed numbers 53 to 63 repeat per item, as Blazor expects inside loops.
            foreach (var item in SideBar2)
            {
                builder.OpenComponent<NavItemComp>(53);
                builder.AddAttribute(54, "OnRemove", EventCallback.Factory.Create<SideBarParaClass>(this, RemoveSideBarItem));
                builder.AddAttribute(55, "paraClass", item);
                builder.AddAttribute(56, "Href", item.Href);
                builder.AddAttribute(57, "MatchAll", true);
                builder.AddAttribute(58, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(59, "i");
                    content.AddAttribute(60, "class", item.IconCss);
                    content.AddAttribute(61, "aria-hidden", "true");
                    content.CloseElement();
                    // Minimized sidebar shows icons only; names appear when expanded.
                    if (!IsMinimized)
                    {
                        content.OpenElement(62, "p");
                        content.AddContent(63, item.Name);
                        content.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "cursor-container " + rtl + " " + (IsMinimized ? "unactive" : ""));
            builder.OpenElement(66, "i");
            builder.AddAttribute(67, "class", "fa-solid fa-angles-left " + rtl + " " + (IsMinimized ? "unactive" : ""));
            builder.AddAttribute(68, "style", "background-image:" + MainMenuColor);
            // Toggles the minimized state and persists it, so it survives reloads.
            builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Minimize));
            builder.AddAttribute(70, "title", "Min/Max");
            builder.CloseElement();
            builder.CloseElement();
            // Overlay shown while something is dragged over the sidebar, driven by IsDragedOver
            // and Counter.
            if (IsDragedOver)
                builder.AddMarkupContent(71, "<div class=\"drag-feedback\"></div>");
            builder.CloseElement();

            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "body");
            builder.AddContent(74, Body);
            builder.CloseElement();
            builder.CloseElement();
        }

        // Emitted whether or not IsRender is set, so these rules are present from the first
        // render.
        builder.AddMarkupContent(75, "<style>\n\n    .fa-solid.fa-angles-left {\n        -webkit-background-clip: text;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0);\n    }\n\n    .link {\n        position: relative;\n    }\n\n        .link > *:first-child {\n            white-space: nowrap;\n            display: block;\n            text-decoration: none;\n            min-width: 17rem;\n            font-size: min(calc(0.45rem + 0.8vw),1.5rem);\n            padding: 0.2rem 1rem;\n            text-transform: none;\n            color: #0645AD;\n        }\n\n            .link > *:first-child:hover {\n                background-color: #eaf6ff;\n            }\n\n</style>");

        builder.OpenElement(76, "style");
        // Dropdown anchoring is mirrored by language: left-to-right gives "left: 0; right:
        // initial", right-to-left gives "left: initial; right: 0".
        builder.AddMarkupContent(77, "\n\n    .link-container {\n        width: 12rem;\n        height: 100%;\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        /* font-size: 1.6rem; */\n        font-size: calc(0.55rem + 0.5vw);\n        cursor: pointer;\n        position: relative;\n    }\n\n        .link-container span {\n            text-align: center;\n        }\n\n    .main-menu.rtl {\n        font-weight: 600;\n    }\n\n    .links {\n        display: none;\n        /*display: flex;*/\n        flex-direction: column;\n        position: absolute;\n        top: 100%;\n        left: ");
        builder.AddContent(78, languageHelper.IsRTL ? "initial" : "0");
        builder.AddMarkupContent(79, ";\n        right: ");
        builder.AddContent(80, languageHelper.IsRTL ? "0" : "initial");
        builder.AddMarkupContent(81, ";\n        padding-top: 1rem;\n        background-color: white;\n        z-index: 10000;\n        box-shadow: 0 1rem 1.1rem rgb(0 0 0 / 10%);\n        border-radius: 0 0 0.4rem 0.4rem;\n        border: 0.1rem solid #BCE0FD;\n    }\n\n    .link > .links {\n        top: 0;\n        left: ");
        // Nested submenus open beside their parent: at left 100% in left-to-right, at right 100%
        // in right-to-left.
        builder.AddContent(82, languageHelper.IsRTL ? "initial" : "100%");
        builder.AddMarkupContent(83, ";\n        right: ");
        builder.AddContent(84, languageHelper.IsRTL ? "100%" : "initial");
        builder.AddMarkupContent(85, ";\n        display: none;\n        padding-top: 0;\n    }\n\n    .link:hover > .links {\n        display: flex;\n    }\n\n\n\n    .fa-caret-down {\n        display: none;\n    }\n");
        builder.CloseElement();

        builder.AddMarkupContent(86, "<style>\n    .tabs {\n        display: flex;\n        height: 100%;\n        max-width: 100%;\n        min-width: 0;\n    }\n</style>");

        builder.OpenElement(87, "style");
        builder.AddAttribute(88, "media", "only screen and (max-width: 900px)");
        builder.AddMarkupContent(89, "\n    .tabs {\n        display: ");
        // On narrow screens the tabs stay hidden until ShowMenus is set by the toggle; above 900px
        // the earlier rule keeps them flex.
        builder.AddContent(90, ShowMenus ? "flex" : "none");
        builder.AddMarkupContent(91, ";\n        color: white;\n        z-index: 100;\n        position: absolute;\n        top: 100%;\n        width: 100%;\n        height: fit-content;\n        /*display: flex;*/\n        flex-direction: column;\n        background-image: ");
        builder.AddContent(92, MainMenuColor);
        builder.AddMarkupContent(93, ";\n    }\n\n    .open {\n        display: flex;\n    }\n\n    .link-container {\n        width: 100%;\n        display: block;\n        position: relative;\n    }\n\n        .link-container:hover span {\n            background: rgba(0,0,0,0.2);\n        }\n\n        .link-container span {\n            display: block;\n            padding: 0 2rem;\n            width: 100%;\n            z-index: 100;\n            position: relative;\n        }\n\n    .links {\n        transition: height 1s ease-in-out;\n        overflow: hidden;\n        position: initial;\n        display: flex;\n        border: none;\n        border-radius: initial;\n        box-shadow: none;\n        padding: 0\n    }\n\n        .links.collapse {\n            height: 0;\n        }\n\n\n    .fa-caret-down {\n        display: initial;\n    }\n");
        builder.CloseElement();

        builder.OpenElement(94, "style");
        builder.AddAttribute(95, "media", "only screen and (max-width: 701px)");
        builder.AddMarkupContent(96, "\n    .options {\n        right: ");
        // In right-to-left mode the options panel's right offset is unset, otherwise it is pinned
        // at 0%.
        builder.AddContent(97, languageHelper.IsRTL ? "unset !important;" : "0%");
        builder.AddMarkupContent(98, ";\n    }\n");
        builder.CloseElement();

        builder.AddMarkupContent(99, "<style media=\"only screen and (min-width: 901px)\">\n    .link-container:hover > .links {\n        display: flex;\n    }\n\n    .link-container:hover {\n        background: rgba(0,0,0,0.2);\n    }\n</style>");

        builder.AddMarkupContent(100, "<style media=\"only screen and (max-width: 1200px)\">\n    .link-container {\n        font-size: 1.4rem;\n    }\n</style>");

        builder.OpenElement(101, "style");
        // Sets the gradient as background, clips it to the text and makes the glyph fill
        // transparent, so these icons and the active link's text take the MainMenuColor gradient.
        builder.AddMarkupContent(102, "\n\n    .fa-solid.fa-house, .fa-solid.fa-folder-tree, .fa-solid.fa-file-lines, .fa-solid.fa-receipt, .fa-solid.fa-file-signature,\n    .fa-solid.fa-shapes, .fa-solid.fa-tags, .fa-solid.fa-bag-shopping, .fa-solid.fa-cash-register, .fa-solid.fa-screwdriver-wrench,\n    .fa-solid.fa-users, .fa-solid.fa-address-card, .fa-solid.fa-book, .fa-solid.fa-desktop, .fa-solid.fa-globe, .fa-solid.fa-print,\n    .fa-solid.fa-laptop-file, .fa-solid.fa-computer, .fa-solid.fa-wallet, .fa-solid.fa-bag-shopping, .fa-solid.fa-percent,\n    .fa-solid.fa-user-shield, .fa-solid.fa-clock, .fa-solid.fa-rotate-left, .fa-solid.fa-box, .fa-sharp.fa-solid.fa-file-invoice,\n    .fa-sharp.fa-solid.fa-user, .fa-solid.fa-user-tag, .fa-solid.fa-file-import, .fa-solid.fa-boxes-packing, .fa-solid.fa-truck-fast,\n    .fa-solid.fa-square-plus, .fa-solid.fa-money-bill-transfer, .fa-solid.fa-file-circle-plus, .fa-solid.fa-rotate, .fa-solid.fa-user-tie,\n    .fa-solid.fa-money-bills, .fa-solid.fa-money-bill-trend-up, .fa-solid.fa-file-circle-question, .fa-solid.fa-file-export,\n    .fa-solid.fa-building-circle-exclamation, .fa-solid.fa-building-circle-arrow-right, .fa-solid.fa-arrow-trend-down, .fa-solid.fa-hand-holding,\n    .fa-solid.fa-arrows-split-up-and-left, .fa-solid.fa-clipboard-list, .fa-solid.fa-clipboard-user, .fa-solid.fa-clipboard-check,\n    .fa-solid.fa-file-arrow-up, .fa-solid.fa-file-arrow-down, .fa-solid.fa-arrows-down-to-people, .fa-solid.fa-people-arrows, .fa-solid.fa-building-user,\n    .fa-regular.fa-folder-open, .fa-solid.fa-list-check, .fa-solid.fa-scale-balanced, .fa-solid.fa-plus-minus, .fa-solid.fa-money-bill-wave,\n    .fa-solid.fa-hand-holding, .fa-solid.fa-money-check, .fa-solid.fa-file-pen, .fa-solid.fa-coins, .fa-solid.fa-landmark, .fa-solid.fa-building-flag,\n    .fa-solid.fa-truck-plane, .fa-solid.fa-calendar-days, .fa-solid.fa-building, .fa-solid.fa-sack-xmark, .fa-solid.fa-bell-concierge,\n    .fa-solid.fa-house-laptop, .fa-solid.fa-cart-plus, .fa-solid.fa-copyright, .fa-solid.fa-industry, .fa-solid.fa-truck-arrow-right, .fa-solid.fa-route,\n    .fa-solid.fa-user-check, .fa-solid.fa-handshake, .fa-solid.fa-circle-question, .fa-solid.fa-dolly, .fa-solid.fa-arrows-rotate, .fa-solid.fa-tag,\n    .fa-solid.fa-rectangle-list, .fa-solid.fa-pen-ruler, .fa-solid.fa-sitemap, .fa-solid.fa-barcode, .fa-solid.fa-location-dot, .fa-solid.fa-building-shield,\n    .fa-solid.fa-sliders, .fa-solid.fa-store, .fa-solid.fa-1, .fa-solid.fa-2, .fa-solid.fa-3, .fa-solid.fa-4, .fa-solid.fa-5, .fa-solid.fa-6, .fa-solid.fa-7,\n    .fa-solid.fa-arrows-turn-to-dots, .fa-solid.fa-arrows-to-circle, .fa-solid.fa-person-walking-dashed-line-arrow-right, .fa-solid.fa-fingerprint,\n    .fa-solid.fa-book-open, .fa-solid.fa-shield-halved, .fa-solid.fa-user-clock, .fa-solid.fa-download, .fa-solid.fa-truck-arrow-right.fa-flip-horizontal,\n    .fa-solid.fa-chart-line, .fa-solid.fa-credit-card, .fa-solid.fa-keyboard, .fa-solid.fa-gear, .fa-solid.fa-arrow-right-arrow-left, .fa-solid.fa-arrows-left-right,\n    .fa-solid.fa-compass-drafting, .fa-solid.fa-lightbulb, .fa-solid.fa-server, .fa-solid.fa-ticket, .fa-solid.fa-hand-holding-dollar, .fa-solid.fa-vault, .fa-solid.fa-headset,\n    .fa-solid.fa-server, .fa-solid.fa-z, .fa-solid.fa-x, .fa-solid.fa-filter, .fa-question-circle, .fa-solid.fa-cart-arrow-down, .fa-solid.fa-hand-holding-hand, .fa-solid.fa-cogs,\n    .fa-solid.fa-wrench, .fa-solid.fa-arrows, .fa-solid.fa-cubes, .fa-solid.fa-car, .fa-solid.fa-hashta, .fa-solid.fa-list-ol, .fa-solid.fa-comments-dollar, .fa-solid.fa-truck-ramp-box,\n    .fa-solid.fa-clock, .fa-solid.fa-user-gear, .fa-solid.fa-file-invoice-dollar, .fa-solid.fa-rss, .fa-solid.fa-scale-unbalanced, .fa-solid.fa-earth-africa, .fa-solid.fa-user,\n    .fa-solid.fa-calculator, .fa-solid.fa-box-open, .fa-solid.fa-inbox {\n        background: ");
        builder.AddContent(103, MainMenuColor);
        builder.AddMarkupContent(104, ";\n        -webkit-background-clip: text;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0);\n        font-size: 1.7rem;\n    }\n\n    a.active p {\n        background: ");
        builder.AddContent(105, MainMenuColor);
        builder.AddMarkupContent(106, ";\n        -webkit-background-clip: text;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0);\n        margin: 0;\n        padding: 0;\n    }\n\n");
        builder.CloseElement();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Blazor renders once before this awaits complete and again after it returns; IsRender is set
    /// last so the shell waits for Modules.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        Modules = await sharedAuthService.GetUserModules();

        // A nullable bool separates a missing key from a stored false; on first visit the default
        // true is written.
        var result = await localStorage.GetItemAsync<bool?>("IsMinimized");
        if (result == null)
            await localStorage.SetItemAsync("IsMinimized", IsMinimized);
        else
            IsMinimized = (bool)result;

        PosAddress = Configuration.GetSection("PosAddress").Value ?? string.Empty;
        // Substitution happens only when both placeholders are present; with one alone the address
        // stays as configured, placeholder included.
        if (PosAddress.Contains("{subdomain}") && PosAddress.Contains("{tld}"))
        {
            var subdomain = _NavigationManager.GetSubdomain();
            var tld = _NavigationManager.GetTLD();
            PosAddress = Regex.Replace(PosAddress, "\\{subdomain\\}", subdomain);
            PosAddress = Regex.Replace(PosAddress, "\\{tld\\}", tld);
        }

        IsRender = true;
    }

    protected override async Task OnParametersSetAsync()
    {
        // Parameter sets that leave ModuleName unchanged skip the two service calls.
        if (PrevModuleName == ModuleName)
            return;
        PrevModuleName = ModuleName;
        // The screens request is started unawaited so it runs while the sidebar loads, and is
        // awaited afterwards.
        var SC = authService.GetViewableModuleScreen(ModuleName);
        SideBar2 = await moduleSideBarService.GetUserSideBar(SideBarId);

        Screens = await SC;
    }

    /// <summary>
    /// Clears the drag feedback before any early return, so the overlay disappears even when
    /// nothing is added.
    /// </summary>
    private async Task HandleDrop()
    {
        var menu = moduleSideBarService.SelectedUserMenu;

        IsDragedOver = false;
        Counter = 0;
        if (menu is null)
            return;

        // Skips a menu already pinned, matched by ModuleMenuId, so duplicates are not added or
        // persisted.
        if (SideBar2.Any(v => v.ModuleMenuId == menu.Id))
            return;

        var paraMenu = new SideBarParaClass
        {
            Name = menu.MenuName,
            Href = menu.MenuPath,
            IconCss = menu.IconCss ?? "fa-brands fa-github",
            ModuleMenuId = menu.Id,
            SideBarId = SideBarId
        };
        // The item appears locally before persistence completes; the selection is cleared so a
        // later drop with no new selection adds nothing.
        SideBar2.Add(paraMenu);

        moduleSideBarService.SelectedUserMenu = null;
        await moduleSideBarService.AddSideBarItem(paraMenu);
    }

    private void HandleDragLeave()
    {
        // Feedback is hidden only when every enter has been matched by a leave.
        Counter--;
        if (Counter == 0)
            IsDragedOver = false;
    }

    private void HandleDragEnter()
    {
        Counter++;
        IsDragedOver = true;
    }

    /// <summary>
    /// Removes by reference from the local list, then asks the service to remove the same item.
    /// </summary>
    public async Task RemoveSideBarItem(SideBarParaClass sideBarParaClass)
    {
        SideBar2.Remove(sideBarParaClass);
        await moduleSideBarService.RemoveSideBarItem(sideBarParaClass);
    }

    public void HandleToggle() => ShowMenus = !ShowMenus;

    /// <summary>
    /// Closes the toggled menu on blur unless the pointer is still over it.
    /// </summary>
    public void Unfocus()
    {
        if (ShowMenus && !HoveringOverMenu)
            ShowMenus = false;
    }

    /// <summary>
    /// Local storage holds the new value, which OnInitializedAsync reads on the next load.
    /// </summary>
    public async Task Minimize()
    {
        IsMinimized = !IsMinimized;
        await localStorage.SetItemAsync("IsMinimized", IsMinimized);
    }

    /// <summary>
    /// Uses the address resolved in OnInitializedAsync, which is empty when PosAddress is not
    /// configured.
    /// </summary>
    public void GoToPos() => _NavigationManager.NavigateTo(PosAddress);
    #endregion
}
