/*
 * Hosts administration pages in a shared layout that first asks SharedAuthService for the user's
 * modules and redirects anyone who should not stay here. OnInitializedAsync fills Modules and
 * toggles IsLoading, and BuildRenderTree waits on both before rendering anything else. It then
 * wraps the page Body in LayoutTemplate, with a tab menu and a sidebar built from InvSideBar. A
 * style block of grid, button, toolbar, tab and toast rules is emitted on every render, even while
 * loading.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Administration;
public partial class AdministrationLayout : LayoutComponentBase
{
    #region Inject
    [Inject]
    public NavigationManager? NavManager { get; set; }
    [Inject]
    private IJSRuntime jsRunTime { get; set; }

    [Inject]
    public SharedAuthService authService { get; set; }
    #endregion

    #region Initialize Async
    /// <summary>
    /// Set around the module fetch; while it is true, BuildRenderTree outputs only the style block.
    /// </summary>
    public bool IsLoading { get; set; }

    /// <summary>
    /// Both redirect checks run after the await. Any render before the fetch completes shows only
    /// the styles, because Modules is still null.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            IsLoading = true;
            Modules = await authService.GetUserModules();
            // Users without "USRM" are sent to the first module key, used as a relative path.
            // Dictionary enumeration order decides which module that is.
            if (!Modules.ContainsKey("USRM") && Modules.Count != 0)
            {
                NavManager.NavigateTo(Modules.FirstOrDefault().Key);
            }
            // An empty dictionary sends the user to the app's base URI, since an empty relative
            // path resolves there. The first branch is skipped in this case because it requires a
            // non-zero count.
            if (Modules.Count == 0)
            {
                NavManager.NavigateTo("");
            }
            // Also cleared on both redirect paths, because NavigateTo is not awaited and execution
            // continues here.
            IsLoading = false;


        }
        catch (Exception ex)
        {
            // Rethrows with the original stack trace; IsLoading is not reset on this path.
            throw;
        }



    }
    #endregion

    /// <summary>
    /// Fixed sidebar entries, rendered in list order. Each Href is a relative path handed to
    /// NavItemComp, and Name is the visible label; for example, "Categories" links to the base URI
    /// plus "Categories".
    /// </summary>
    public List<SideBarParaClass> InvSideBar { get; set; } = new List<SideBarParaClass>()
    {
        new SideBarParaClass()
        {
            Name="Dashboard",
            IconCss="fa-solid fa-folder-tree",
            Href="INV"
        },
        new SideBarParaClass()
        {
            Name="Categories",
            IconCss="fa-solid fa-shapes",
            Href="Categories"
        },
        new SideBarParaClass()
        {
            Name="Products",
            IconCss="fa-solid fa-tags",
            Href="Products"
        },
        new SideBarParaClass()
        {
            Name="Purchase Orders",
            IconCss="fa-solid fa-bag-shopping",
            Href="PurchaseOrders"
        },
        new SideBarParaClass()
        {
            Name="GRNs",
            IconCss="fa-solid fa-bag-shopping",
            Href="Grns"
        },

        new SideBarParaClass()
        {
            Name="Sale Qoutation",
            IconCss="fa-solid fa-bag-shopping",
            Href="SaleQoutation"
        },
        new SideBarParaClass()
        {
            Name="Delivery Note",
            IconCss="fa-solid fa-bag-shopping",
            Href="DeliveryNote"
        },
    };

    /// <summary>
    /// Null until the first load finishes. Keys are module codes, used both for the "USRM" check and
    /// as navigation targets.
    /// </summary>
    public Dictionary<string, Module> Modules;


    #region Spinner
    public bool SpinnerVisible { get; set; } = true;
    #endregion

    #region Render
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Both conditions are needed: Modules is null before the first fetch returns, and
        // IsLoading is true during it. So the template and Body appear only after the redirect
        // checks have run.
        if (Modules != null && !IsLoading)
        {
            builder.OpenComponent<LayoutTemplate>(0);
            // ModuleName, SideBarId and MainMenuColor are fixed values for this layout and are not
            // taken from Modules.
            builder.AddAttribute(1, "ModuleName", "ACC");
            builder.AddAttribute(2, "SideBarId", (byte)8);
            builder.AddAttribute(3, "MainMenuColor", "linear-gradient(to bottom right, #1D2671, #f80759)");
            // Each slot is supplied as a RenderFragment, so LayoutTemplate decides where the tabs,
            // sidebar and body appear.
            builder.AddAttribute(4, "MainMenu", new RenderFragment(menu =>
            {
                menu.OpenComponent<Tabs>(5);
                menu.CloseComponent();
            }));
            builder.AddAttribute(6, "SideBar", new RenderFragment(sideBar =>
            {
                // Sequence numbers 7 to 15 repeat on every iteration, and no key is set. The diff
                // therefore matches sidebar entries by position, so reordering InvSideBar updates
                // existing entries in place.
                foreach (var item in InvSideBar)
                {
                    sideBar.OpenComponent<NavItemComp>(7);
                    sideBar.AddAttribute(8, "Href", item.Href);
                    // MatchAll is passed as true for every entry, so the same match rule applies
                    // to all sidebar links.
                    sideBar.AddAttribute(9, "MatchAll", true);
                    sideBar.AddAttribute(10, "ChildContent", new RenderFragment(content =>
                    {
                        content.OpenElement(11, "i");
                        content.AddAttribute(12, "class", item.IconCss);
                        content.AddAttribute(13, "aria-hidden", "true");
                        content.CloseElement();
                        content.OpenElement(14, "p");
                        content.AddContent(15, item.Name);
                        content.CloseElement();
                    }));
                    sideBar.CloseComponent();
                }
            }));
            // Body is the routed page content that LayoutComponentBase gives this layout; it is
            // forwarded into the template's Body slot.
            builder.AddAttribute(16, "Body", new RenderFragment(content => content.AddContent(17, Body)));
            builder.CloseComponent();
        }
        // Emitted outside the if block, so the style rules are present even while loading or
        // before Modules is set.
        builder.AddMarkupContent(18, "<style>\n\n\t.e-grid {\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\n\t\t.e-grid .e-headercell {\n\t\t\tbackground-color: #eaf6ff;\n\t\t}\n\n\t\t.e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n\t\t}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n\t.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n\t}\n\n\t\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\n\n\t.e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\t.e-toolbar .e-tbar-btn {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white;\n\t}\n\n\n\t\t.e-toolbar .e-tbar-btn:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons {\n\t\t\tcolor: white;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white;\n\t}\n\n\t.e-grid .e-altrow {\n\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important;\n\t\tcolor: #16794b !important;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n\t\tcolor: white;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #495057;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\n\n</style>");
    }
    #endregion

}
