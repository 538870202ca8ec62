/*
 * Wraps each POS page in the shared LayoutTemplate once it has confirmed that the user may use the
 * POS module. OnInitializedAsync loads the user's module dictionary from SharedAuthService,
 * redirects when POS is missing or there are no modules, and then clears IsLoading.
 * BuildRenderTree reads Modules and IsLoading, so the template, the POS menu dropdown and the
 * routed page appear only after loading ends. The style block is emitted on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.PointofSales;
[Authorize]
public class PointofSalesLayout : LayoutComponentBase
{
    /// <summary>
    /// Global CSS for the e- prefixed grid, button, toolbar, tab and toast classes. It is emitted
    /// as raw markup, so the rules reach every page shown in this layout, even before the modules
    /// have loaded.
    /// </summary>
    private const string LayoutStyles = "<style>\n\n\t.e-grid {\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\n\t\t.e-grid .e-headercell {\n\t\t\tbackground-color: #eaf6ff;\n\t\t}\n\n\t\t.e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n\t\t}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n\t.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n\t}\n\n\t\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\n\n\t.fa-file-archive {\n\t\tcolor: #7a1045;\n\t}\n\n\t.fa-cloud-download {\n\t\tcolor: #7a1045;\n\t}\n\n\t.e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\t.e-toolbar .e-tbar-btn {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white;\n\t}\n\n\n\t\t.e-toolbar .e-tbar-btn:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons {\n\t\t\tcolor: white;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white;\n\t}\n\n\t.e-grid .e-altrow {\n\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important;\n\t\tcolor: #16794b !important;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n\t\tcolor: white;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #495057;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\n\n</style>";

    [Inject]
    public NavigationManager NavManager { get; set; }

    [Inject]
    public SharedAuthService authService { get; set; }

    [Inject]
    private IJSRuntime jsRunTime { get; set; }

    /// <summary>
    /// True while the modules are being fetched; BuildRenderTree leaves out the template during
    /// that time.
    /// </summary>
    public bool IsLoading { get; set; }

    public bool SpinnerVisible { get; set; } = true;

    /// <summary>
    /// Keyed by module code and null until OnInitializedAsync assigns it; its keys also serve as
    /// navigation targets when POS is absent.
    /// </summary>
    public Dictionary<string, Module> Modules;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Blazor renders once while OnInitializedAsync is awaiting, with IsLoading still true, so
        // that first pass outputs only the style block.
        if (Modules != null && !IsLoading)
        {
            RenderFragment mainMenu = menuBuilder =>
            {
                // Sequence numbers are fixed literals, unique across this method and its
                // fragments, so render-tree diffing matches the same frames on each render.
                menuBuilder.OpenComponent<MainMenuDropDownComp>(5);
                menuBuilder.AddAttribute(6, "ModuleCode", "POS");
                menuBuilder.CloseComponent();
            };
            // Body is the routed page content supplied by LayoutComponentBase, handed on to
            // LayoutTemplate as its own Body parameter.
            RenderFragment body = bodyBuilder => bodyBuilder.AddContent(8, Body);

            builder.OpenComponent<LayoutTemplate>(0);
            builder.AddAttribute(1, "ModuleName", "POS");
            // Attribute values are passed boxed as object, so the cast makes the value
            // LayoutTemplate receives a byte rather than an int.
            builder.AddAttribute(2, "SideBarId", (byte)5);
            builder.AddAttribute(3, "MainMenuColor", "linear-gradient(to bottom right, #e63611, #fa6e00)");
            builder.AddAttribute(4, "MainMenu", mainMenu);
            builder.AddAttribute(7, "Body", body);
            builder.CloseComponent();
        }
        builder.AddMarkupContent(9, LayoutStyles);
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Set before the await so that any render during the fetch leaves out the template.
            IsLoading = true;
            Modules = await authService.GetUserModules();

            // With modules but no "POS" key, the user goes to the first key the dictionary
            // enumerates, used as a URL. An empty dictionary sends the user to the app root.
            if (!Modules.ContainsKey("POS") && Modules.Count != 0)
            {
                NavManager.NavigateTo(Modules.FirstOrDefault().Key);
            }
            if (Modules.Count == 0)
            {
                NavManager.NavigateTo("");
            }

            // Reached even when a redirect was requested above; Blazor renders again once
            // OnInitializedAsync completes.
            IsLoading = false;
        }
        catch (Exception)
        {

            // Rethrown unchanged, and IsLoading then stays true.
            throw;
        }

    }
}
