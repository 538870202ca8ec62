/*
 * Renders an authorized module landing page. It loads the user's menus and keeps those whose
 * ModuleCode matches the route segment. Those menus show as a row of tab buttons above a grid of
 * link cards for the selected tab. Clicking a card without children navigates to its MenuPath,
 * while a card with children swaps the grid for those children plus a "Back to Main" card.
 * CheckMenuFilter and HandleScreenSelected change the shared selection state (SelectedUserMenus,
 * MenuFilter, SubMenuSelected, SelectedUserSubMenus), and BuildRenderTree reads it. A trailing
 * style block paints backgrounds, arrows, tab underlines and icon glyphs with gradients looked up
 * by module code.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Layouts;

/// <summary>
/// The {ModuleCode} segment binds to the ModuleCode parameter, so /Sme/HR renders the HR menus
/// inside AccountsLayout, and only for authenticated users.
/// </summary>
[Route("/Sme/{ModuleCode}")]
[Microsoft.AspNetCore.Components.Layout(typeof(AccountsLayout))]
[Authorize]
public class SmeLinksV2 : ComponentBase
{
    /// <summary>
    /// Shared inline style for both arrow SVG variants drawn in RenderLinkCard.
    /// </summary>
    private const string IconCardStyle = "color: black; font-size: 1.75rem;";
    /// <summary>
    /// Emitted as the xmlns attribute on the card SVG elements.
    /// </summary>
    private const string SvgNamespace = "http://www.w3.org/2000/svg";

    /// <summary>
    /// The route value replaces this default. The same string filters the menus and keys both
    /// gradient dictionaries, so a code with no dictionary entry still renders, just with the
    /// fallback gradients.
    /// </summary>
    [Parameter]
    public string ModuleCode { get; set; } = "ACC";

    /// <summary>
    /// Foreground gradients for arrows, tab underlines and icon glyphs. It stays empty until
    /// OnInitializedAsync fills it after its await, so any render before that uses GetMenuColor's
    /// fallback.
    /// </summary>
    private Dictionary<string, string> ModuleColorDictionary = new Dictionary<string, string>();
    /// <summary>
    /// Page background gradients read by GetBgMenuColor, which is filled at the same point as the
    /// foreground dictionary.
    /// </summary>
    private Dictionary<string, string> ModuleBGColorDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Top-level menus of the current module; each becomes one tab button.
    /// </summary>
    public List<UserMenuViewModel> userMenusList { get; set; } = new List<UserMenuViewModel>();

    /// <summary>
    /// Tab whose children form the card grid. When the module has no menus this is a new empty
    /// model, and the grid is skipped if its UserMenus is null.
    /// </summary>
    public UserMenuViewModel SelectedUserMenus { get; set; } = new UserMenuViewModel();

    /// <summary>
    /// Children of the card the user drilled into; rendered only while SubMenuSelected is true.
    /// </summary>
    public List<UserMenuViewModel> SelectedUserSubMenus { get; set; } = new List<UserMenuViewModel>();

    /// <summary>
    /// Set true only as the last step of OnInitializedAsync. A render that happens while
    /// GetUserMenus is still awaited therefore emits only the style block, never a half-loaded
    /// menu.
    /// </summary>
    public bool IsRender { get; set; }

    /// <summary>
    /// False shows the selected tab's cards; true shows the back card followed by
    /// SelectedUserSubMenus.
    /// </summary>
    public bool SubMenuSelected { get; set; } = false;

    /// <summary>
    /// Id of the highlighted tab. The initial value is overwritten in both lifecycle methods by
    /// SelectedUserMenus.Id before any menu renders.
    /// </summary>
    public int MenuFilter { get; set; } = 1198;

    [Inject]
    public NavigationManager navigationManager { get; set; }


    /// <summary>
    /// Supplies GetUserMenus, the only data source for this page.
    /// </summary>
    [Inject]
    public SharedAuthService sharedAuthService { get; set; }

    /// <summary>
    /// Used by HandleScreenSelected to leave the page when a leaf card is clicked.
    /// </summary>
    [Inject]
    public NavigationManager Navigation { get; set; }

    [Inject]
    public IDictionaryService dictionaryService { get; set; }

    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; }

    /// <summary>
    /// IsRTL switches the Arabic wrapper class, the back-arrow direction, the back label and the
    /// SVG mirroring class.
    /// </summary>
    [Inject]
    public EldeLin.Blazor.Shared.helper.LanguageHelper languageHelper { get; set; }

    /// <summary>
    /// Fetches menus, selects the first one, then builds the colour tables. IsRender is flipped
    /// last so the menu markup appears only once all state is ready.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The == comparison is ordinal and case-sensitive, so a route of /Sme/acc matches no menu
        // stored as "ACC" and also misses the "ACC" colour entries.
        userMenusList = (await sharedAuthService.GetUserMenus()).Where(um => um.ModuleCode == ModuleCode).ToList();
        // If nothing matched, a fresh model stands in so later reads of Id and UserMenus do not
        // hit a null reference.
        SelectedUserMenus = (userMenusList)?.FirstOrDefault() ?? new();
        SubMenuSelected = false;
        // Keeping MenuFilter equal to the selected Id is what gives that tab the "selected" class
        // in BuildRenderTree.
        this.MenuFilter = SelectedUserMenus.Id;
        SelectedUserSubMenus = new List<UserMenuViewModel>();
        // Keys are module codes; values are raw CSS gradient strings spliced verbatim into the
        // style block.
        ModuleColorDictionary = new Dictionary<string, string>
        {
            {"ACC", "linear-gradient(to bottom right,#191654, #43c6ac)"},
            {"CRM", "linear-gradient(to bottom right, #512b40, #77415f)"},
            {"FA", "linear-gradient(to bottom right, #00352e, #1d5b53)"},
            {"HR", "linear-gradient(to bottom right, #141E30, #2f4e70)"},
            {"INV", "linear-gradient(to bottom right, #1D2671, #f80759)"},
            {"POS", "linear-gradient(to bottom right, #e63611, #fa6e00)"},
            {"SAL", "linear-gradient(to bottom right, #5a9646, #aadc82)"},
            {"SUPT", "linear-gradient(to bottom right, #003460, #00aad4)"},
            {"USRM", "linear-gradient(to bottom right, #000428, #cbb4d4)"},
            {"PUR", "linear-gradient(to bottom right, #1b1b43, #7f39ff)"},
            {"ECO", "linear-gradient(to bottom right, #0f0c43, #302b75)"}
        };
        ModuleBGColorDictionary = new Dictionary<string, string>
        {
            {"ACC", "linear-gradient(-47deg, #19165421, #f5f6fa, #f5f6fa, #43c6ac21)"},
            {"CRM", "linear-gradient(-47deg, #512b402e, #f5f6fa, #f5f6fa, #77415f22)"},
            {"FA", "linear-gradient(-47deg, #00352e2b, #f5f6fa, #f5f6fa, #1d5b532b)"},
            {"HR", "linear-gradient(-47deg, #141E3021, #f5f6fa, #f5f6fa, #2f4e7021)"},
            {"INV", "linear-gradient(-47deg, #1D26712e, #f5f6fa, #f5f6fa, #f8075921)"},
            {"POS", "linear-gradient(-47deg, #e6361121, #f5f6fa, #f5f6fa, #fa6e0021)"},
            {"SAL", "linear-gradient(-47deg, #5a96462e, #f5f6fa, #f5f6fa, #aadc822e)"},
            {"SUPT", "linear-gradient(-47deg, #00346021, #f5f6fa, #f5f6fa, #00aad421)"},
            {"USRM", "linear-gradient(-47deg, #000428, #f5f6fa, #f5f6fa, #cbb4d4)"},
            {"PUR", "linear-gradient(-47deg, #1b1b432e, #f5f6fa, #f5f6fa, #7f39ff21)"},
            {"ECO", "linear-gradient(-47deg, #1D26712e, #f5f6fa, #0f0c43ff, #302b75ff)"}
        };
        IsRender = true;
    }

    /// <summary>
    /// Runs after OnInitializedAsync on first load, so the menus are fetched twice then. It runs
    /// again whenever the route's ModuleCode changes on the same mounted instance, e.g. going from
    /// /Sme/ACC to /Sme/HR, so the selection and drill-down state are reset here. The colour
    /// dictionaries do not depend on the module and are not rebuilt.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        userMenusList = (await sharedAuthService.GetUserMenus()).Where(um => um.ModuleCode == ModuleCode).ToList();
        SelectedUserMenus = (userMenusList)?.FirstOrDefault() ?? new();
        SubMenuSelected = false;
        this.MenuFilter = SelectedUserMenus.Id;
        SelectedUserSubMenus = new List<UserMenuViewModel>();

    }

    /// <summary>
    /// Handles clicks on every card, including the back card. A card with no children is treated as
    /// a link. Otherwise the card's Id decides whether to drill in or return to the tab grid.
    /// </summary>
    public void HandleScreenSelected(UserMenuViewModel userMenuViewModel)
    {
        if (userMenuViewModel.UserMenus is null || !userMenuViewModel.UserMenus.Any())
        {
            // Navigation leaves this page, so no state update is needed in this branch.
            Navigation.NavigateTo(userMenuViewModel.MenuPath);
        }
        else
        {
            // Only the back card passes SelectedUserMenus itself, so an Id match means "go back".
            // For example, with tab Id 5 the back card sends Id 5 and clears the drill-down, while
            // a child card with Id 9 and its own children opens them.
            if (userMenuViewModel.Id == SelectedUserMenus.Id)
            {
                SubMenuSelected = false;
                SelectedUserSubMenus = new();
            }
            else
            {
                SubMenuSelected = true;
                // Copies the children into a new list, which is what the drill-down view iterates.
                SelectedUserSubMenus = userMenuViewModel.UserMenus.ToList();
            }
        }
        StateHasChanged();
    }

    /// <summary>
    /// Tab button handler. It selects the menu with the given Id and always closes any open
    /// drill-down.
    /// </summary>
    public void CheckMenuFilter(int Id)
    {
        SubMenuSelected = false;
        this.MenuFilter = Id;
        // An Id with no match yields an empty model, leaving the card area blank rather than
        // throwing.
        SelectedUserMenus = (userMenusList.Where(um => um.Id == MenuFilter))?.FirstOrDefault() ?? new();
        SelectedUserSubMenus = new List<UserMenuViewModel>();
        StateHasChanged();
    }

    /// <summary>
    /// Returns the module's foreground gradient, or a fallback that is the same string as the "HR"
    /// entry. So "HR" and an unknown code such as "XYZ" look identical.
    /// </summary>
    public string GetMenuColor(string key)
    {
        if (ModuleColorDictionary.ContainsKey(key))
        {
            return ModuleColorDictionary[key];
        }
        return "linear-gradient(to bottom right, #141E30, #2f4e70)";
    }
    /// <summary>
    /// Background lookup; the fallback is a fully opaque dark gradient, unlike the translucent
    /// tints in most entries.
    /// </summary>
    public string GetBgMenuColor(string key)
    {
        if (ModuleBGColorDictionary.ContainsKey(key))
        {
            return ModuleBGColorDictionary[key];
        }
        return "linear-gradient(-47deg, #141E30, #2f4e70, #2f4e70, #141E30)";
    }

    /// <summary>
    /// Hand-written render tree. Each call site has a fixed sequence number and loop bodies reuse
    /// the same numbers per iteration, which lets the diff match elements between renders. The
    /// style block after the IsRender check is emitted on every render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (IsRender)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "gradient-background");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-column align-item-start justify-content-start gap-5 body-container-height");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "menu-nav-lists");
            builder.AddAttribute(6, "style", "margin-top: 0.5rem;");
            // The foreach variable is fresh per iteration, so each button's lambda passes its own
            // menu.Id.
            foreach (var menu in userMenusList)
            {
                builder.OpenElement(7, "button");
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CheckMenuFilter(menu.Id)));
                // Unselected buttons get a trailing space in the class value, which has no effect
                // on matching.
                builder.AddAttribute(9, "class", "dashboard-btn " + (menu.Id == MenuFilter ? "selected" : ""));
                builder.AddContent(10, menu.MenuName);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(11, "\n\n            ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-flex align-item-center justify-content-center flex-column gap-2 body-container-grow");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "body-container");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "profile-lists");

            // A null UserMenus on the selected tab leaves the body containers empty.
            if (SelectedUserMenus.UserMenus != null)
            {
                if (!SubMenuSelected)
                {
                    foreach (var link in SelectedUserMenus.UserMenus)
                    {
                        RenderLinkCard(builder, link, "project-hover");
                    }
                }
                else
                {
                    // Back card, built inline because it has no menu of its own. It reuses the
                    // card classes so it looks like the other cards.
                    builder.OpenElement(18, "article");
                    builder.AddAttribute(19, "class", "article-wrapper " + (languageHelper.IsRTL ? "article-wrapper-AR" : ""));
                    // Passing SelectedUserMenus makes HandleScreenSelected see a matching Id and
                    // return to the tab grid.
                    builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleScreenSelected(SelectedUserMenus)));
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "rounded-lg container-project");
                    builder.OpenElement(23, "i");
                    // Arrow points right under RTL so "back" keeps pointing toward the reading
                    // start.
                    builder.AddAttribute(24, "class", languageHelper.IsRTL ? "dashboard fa-solid fa-arrow-right" : "dashboard fa-solid fa-arrow-left");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(25, "\n                                    ");
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "project-info d-flex justify-content-center align-content-center");
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "project-title");
                    // Label shown in Arabic when IsRTL is set, otherwise in English.
                    builder.AddContent(30, languageHelper.IsRTL ? "العودة إلى الرئيسية" : "Back to Main");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    foreach (var link in SelectedUserSubMenus)
                    {
                        RenderLinkCard(builder, link, "project-hover ");
                    }
                }
            }

            // Closes, in order, profile-lists, body-container, body-container-grow, the flex
            // column div and the section. They must match the opens above for the tree to stay
            // balanced.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Inline stylesheet that injects the module gradient in five places: page background, back
        // arrows, the tab :before corner, the selected tab border and the icon glyph list.
        builder.OpenElement(31, "style");
        builder.AddMarkupContent(32, "\n    .gradient-background {\n        background: ");
        builder.AddContent(33, GetBgMenuColor(ModuleCode));
        builder.AddMarkupContent(34, ";\n    }\n\n    .dashboard.fa-solid.fa-arrow-right, .dashboard.fa-solid.fa-arrow-left {\n        background: ");
        builder.AddContent(35, GetMenuColor(ModuleCode));
        builder.AddMarkupContent(36, ";\n        -webkit-background-clip: text;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0);\n    }\n\n    .dashboard-btn:before {\n        bottom: -1px;\n        right: -1px;\n        border-bottom: 5px solid;\n        border-right: 5px solid;\n        border-image: ");
        builder.AddContent(37, GetMenuColor(ModuleCode));
        builder.AddMarkupContent(38, ";\n        border-image-slice: 1;\n    }\n\n    .selected:before {\n        border-bottom: 5px solid;\n        border-right: 5px solid !important;\n        border-image: ");
        builder.AddContent(39, GetMenuColor(ModuleCode));
        // The gradient is clipped to the text of the listed icon classes only. A card whose
        // IconCss is not in this selector list keeps its ordinary colour.
        builder.AddMarkupContent(40, ";\n        border-image-slice: 1;\n        width: 100% !important;\n        height: 100% !important;\n    }\n\n    .article-wrapper:hover .project-hover {\n        -webkit-transform: rotate(-45deg);\n        -ms-transform: rotate(-45deg);\n        transform: rotate(-45deg);\n        background-color: #a6c2f0;\n    }\n    .fa-solid.fa-house, .fa-solid.fa-folder-tree, .fa-solid.fa-file-lines, .fa-solid.fa-receipt, .fa-solid.fa-file-signature,\n    .fa-solid.fa-shapes, .fa-solid.fa-tags, .fa-solid.fa-bag-shopping, .fa-solid.fa-cash-register, .fa-solid.fa-screwdriver-wrench,\n    .fa-solid.fa-users, .fa-solid.fa-address-card, .fa-solid.fa-book, .fa-solid.fa-desktop, .fa-solid.fa-globe, .fa-solid.fa-print,\n    .fa-solid.fa-laptop-file, .fa-solid.fa-computer, .fa-solid.fa-wallet, .fa-solid.fa-bag-shopping, .fa-solid.fa-percent,\n    .fa-solid.fa-user-shield, .fa-solid.fa-clock, .fa-solid.fa-rotate-left, .fa-solid.fa-box, .fa-sharp.fa-solid.fa-file-invoice,\n    .fa-sharp.fa-solid.fa-user, .fa-solid.fa-user-tag, .fa-solid.fa-file-import, .fa-solid.fa-boxes-packing, .fa-solid.fa-truck-fast,\n    .fa-solid.fa-square-plus, .fa-solid.fa-money-bill-transfer, .fa-solid.fa-file-circle-plus, .fa-solid.fa-rotate, .fa-solid.fa-user-tie,\n    .fa-solid.fa-money-bills, .fa-solid.fa-money-bill-trend-up, .fa-solid.fa-file-circle-question, .fa-solid.fa-file-export,\n    .fa-solid.fa-building-circle-exclamation, .fa-solid.fa-building-circle-arrow-right, .fa-solid.fa-arrow-trend-down, .fa-solid.fa-hand-holding,\n    .fa-solid.fa-arrows-split-up-and-left, .fa-solid.fa-clipboard-list, .fa-solid.fa-clipboard-user, .fa-solid.fa-clipboard-check,\n    .fa-solid.fa-file-arrow-up, .fa-solid.fa-file-arrow-down, .fa-solid.fa-arrows-down-to-people, .fa-solid.fa-people-arrows, .fa-solid.fa-building-user,\n    .fa-regular.fa-folder-open, .fa-solid.fa-list-check, .fa-solid.fa-scale-balanced, .fa-solid.fa-plus-minus, .fa-solid.fa-money-bill-wave,\n    .fa-solid.fa-hand-holding, .fa-solid.fa-money-check, .fa-solid.fa-file-pen, .fa-solid.fa-coins, .fa-solid.fa-landmark, .fa-solid.fa-building-flag,\n    .fa-solid.fa-truck-plane, .fa-solid.fa-calendar-days, .fa-solid.fa-building, .fa-solid.fa-sack-xmark, .fa-solid.fa-bell-concierge,\n    .fa-solid.fa-house-laptop, .fa-solid.fa-cart-plus, .fa-solid.fa-copyright, .fa-solid.fa-industry, .fa-solid.fa-truck-arrow-right, .fa-solid.fa-route,\n    .fa-solid.fa-user-check, .fa-solid.fa-handshake, .fa-solid.fa-circle-question, .fa-solid.fa-dolly, .fa-solid.fa-arrows-rotate, .fa-solid.fa-tag,\n    .fa-solid.fa-rectangle-list, .fa-solid.fa-pen-ruler, .fa-solid.fa-sitemap, .fa-solid.fa-barcode, .fa-solid.fa-location-dot, .fa-solid.fa-building-shield,\n    .fa-solid.fa-sliders, .fa-solid.fa-store, .fa-solid.fa-1, .fa-solid.fa-2, .fa-solid.fa-3, .fa-solid.fa-4, .fa-solid.fa-5, .fa-solid.fa-6, .fa-solid.fa-7,\n    .fa-solid.fa-arrows-turn-to-dots, .fa-solid.fa-arrows-to-circle, .fa-solid.fa-person-walking-dashed-line-arrow-right, .fa-solid.fa-fingerprint,\n    .fa-solid.fa-book-open, .fa-solid.fa-shield-halved, .fa-solid.fa-user-clock, .fa-solid.fa-download, .fa-solid.fa-truck-arrow-right.fa-flip-horizontal,\n    .fa-solid.fa-chart-line, .fa-solid.fa-credit-card, .fa-solid.fa-keyboard, .fa-solid.fa-gear, .fa-solid.fa-arrow-right-arrow-left, .fa-solid.fa-arrows-left-right,\n    .fa-solid.fa-compass-drafting, .fa-solid.fa-lightbulb, .fa-solid.fa-server, .fa-solid.fa-ticket, .fa-solid.fa-hand-holding-dollar, .fa-solid.fa-vault, .fa-solid.fa-headset,\n    .fa-solid.fa-server, .fa-solid.fa-z, .fa-solid.fa-x, .fa-solid.fa-filter, .fa-question-circle, .fa-solid.fa-cart-arrow-down, .fa-solid.fa-hand-holding-hand, .fa-solid.fa-cogs,\n    .fa-solid.fa-wrench, .fa-solid.fa-arrows, .fa-solid.fa-cubes, .fa-solid.fa-car, .fa-solid.fa-hashta, .fa-solid.fa-list-ol, .fa-solid.fa-comments-dollar, .fa-solid.fa-truck-ramp-box,\n    .fa-solid.fa-clock, .fa-solid.fa-user-gear, .fa-solid.fa-file-invoice-dollar, .fa-solid.fa-rss, .fa-solid.fa-scale-unbalanced, .fa-solid.fa-earth-africa, .fa-solid.fa-user,\n    .fa-solid.fa-calculator, .fa-solid.fa-box-open, .fa-solid.fa-inbox {\n        background: ");
        builder.AddContent(41, GetMenuColor(ModuleCode));
        builder.AddMarkupContent(42, ";\n        -webkit-background-clip: text;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0);\n    }\n");
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one clickable card with the menu's icon, title and an arrow. It uses sequence numbers
    /// from 100 upward so they never collide with BuildRenderTree's own call sites.
    /// </summary>
    private void RenderLinkCard(RenderTreeBuilder builder, UserMenuViewModel link, string hoverClass)
    {
        builder.OpenElement(100, "article");
        builder.AddAttribute(101, "class", "article-wrapper " + (languageHelper.IsRTL ? "article-wrapper-AR" : ""));
        // The lambda captures this call's link, so each card reports its own menu to
        // HandleScreenSelected.
        builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleScreenSelected(link)));

        builder.OpenElement(103, "div");
        builder.AddAttribute(104, "class", "rounded-lg container-project");
        builder.OpenElement(105, "i");
        // IconCss is used as the whole class list, so it must carry the full icon classes such as
        // fa-solid and the glyph name.
        builder.AddAttribute(106, "class", link.IconCss);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(107, "\n                                        ");

        builder.OpenElement(108, "div");
        builder.AddAttribute(109, "class", "project-info");
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "flex-pr");
        builder.OpenElement(112, "div");
        builder.AddAttribute(113, "class", "project-title");
        builder.AddContent(114, link.MenuName);
        builder.CloseElement();
        builder.AddMarkupContent(115, "\n                                                ");
        builder.OpenElement(116, "div");
        builder.AddAttribute(117, "class", hoverClass);

        // In RTL the svg-reverse class is applied to the arrow SVGs.
        string svgClass = languageHelper.IsRTL ? "svg-reverse" : "";
        // Same leaf test as HandleScreenSelected, so the plain arrow marks a card that navigates
        // and the circled arrow marks one that opens children.
        if (link.UserMenus == null || !link.UserMenus.Any())
        {
            builder.OpenElement(118, "svg");
            builder.AddAttribute(119, "class", svgClass);
            builder.AddAttribute(120, "style", IconCardStyle);
            builder.AddAttribute(121, "xmlns", SvgNamespace);
            builder.AddAttribute(122, "width", "2em");
            builder.AddAttribute(123, "height", "2em");
            builder.AddAttribute(124, "color", "black");
            builder.AddAttribute(125, "stroke-linejoin", "round");
            builder.AddAttribute(126, "stroke-linecap", "round");
            builder.AddAttribute(127, "viewBox", "0 0 24 24");
            builder.AddAttribute(128, "stroke-width", "2");
            builder.AddAttribute(129, "fill", "none");
            builder.AddAttribute(130, "stroke", "currentColor");
            builder.AddMarkupContent(131, "<line y2=\"12\" x2=\"19\" y1=\"12\" x1=\"5\"></line><polyline points=\"12 5 19 12 12 19\"></polyline>");
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(132, "svg");
            builder.AddAttribute(133, "class", svgClass);
            builder.AddAttribute(134, "width", "2em");
            builder.AddAttribute(135, "height", "2em");
            builder.AddAttribute(136, "color", "black");
            builder.AddAttribute(137, "viewBox", "0 0 24 24");
            builder.AddAttribute(138, "fill", "none");
            builder.AddAttribute(139, "style", IconCardStyle);
            builder.AddAttribute(140, "xmlns", SvgNamespace);
            builder.AddMarkupContent(141, "<path d=\"M11 16L15 12M15 12L11 8M15 12H3M4.51555 17C6.13007 19.412 8.87958 21 12 21C16.9706 21 21 16.9706 21 12C21 7.02944 16.9706 3 12 3C8.87958 3 6.13007 4.58803 4.51555 7\" stroke=\"#000000\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"></path>");
            builder.CloseElement();
        }

        // Closes the hover div, flex-pr, project-info and the article opened at the top of this
        // method.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

}
