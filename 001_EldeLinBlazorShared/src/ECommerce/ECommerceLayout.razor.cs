/*
 * Lays out the ECommerce pages. On initialization it loads the user's module dictionary from
 * SharedAuthService and redirects users who lack the "ECO" module. It then renders LayoutTemplate
 * with the ECO main-menu dropdown and the routed page as Body. The template waits until Modules is
 * set and IsLoading is false, so the page area stays empty while modules load, but the global
 * style block is emitted on every render.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.ECommerce;

public class ECommerceLayout : LayoutComponentBase
{
    [Inject]
    public NavigationManager NavManager { get; set; } = null!;


    [Inject]
    public SharedAuthService authService { get; set; } = null!;

    /// <summary>
    /// Keyed by module code. It stays null until OnInitializedAsync assigns it, which is why
    /// BuildRenderTree checks it for null.
    /// </summary>
    public Dictionary<string, Module> Modules = null!;

    /// <summary>
    /// True only while GetUserModules is awaited. If that call throws, the exception is rethrown
    /// before this is cleared, so the template is never rendered.
    /// </summary>
    public bool IsLoading { get; set; }

    #region OnInitializeAsync

    protected override async Task OnInitializedAsync()
    {
        try
        {
            IsLoading = true;

            Modules = await authService.GetUserModules();
            // A user whose modules lack the "ECO" key is sent to the route named by the first
            // module key. The Count check matters: on an empty dictionary FirstOrDefault gives a
            // default pair whose Key is null, so there is nothing to navigate to.
            if (!Modules.ContainsKey("ECO") && Modules.Count != 0)
                NavManager.NavigateTo(Modules.FirstOrDefault().Key);
            // An empty dictionary sends the user to "", which resolves to the app's base URI.
            // NavigateTo does not end this method, so IsLoading is still cleared afterward.
            if (Modules.Count == 0)
                NavManager.NavigateTo("");
            IsLoading = false;
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #region Functions

    [Inject]
    IJSRuntime jsRunTime { get; set; } = null!;

    public bool SpinnerVisible { get; set; } = true;

    #endregion

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // During the await in OnInitializedAsync, Blazor renders once with Modules still null.
        // This check keeps the template out of that render until loading finishes.
        if (Modules != null && !IsLoading)
        {
            __builder.OpenComponent<LayoutTemplate>(0);
            __builder.AddAttribute(1, "ModuleName", "ECO");
            // Attribute values are passed boxed, so the cast fixes the runtime type as byte rather
            // than int.
            __builder.AddAttribute(2, "SideBarId", (byte)11);
            __builder.AddAttribute(3, "MainMenuColor", "linear-gradient(to bottom right, #0f0c43, #302b75)");
            // MainMenu and Body are RenderFragment delegates that LayoutTemplate invokes to
            // render. The dropdown receives the same "ECO" code as ModuleName.
            __builder.AddAttribute(4, "MainMenu", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MainMenuDropDownComp>(5);
                __builder2.AddAttribute(6, "ModuleCode", "ECO");
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(7, "Body", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Body is the routed page's content supplied by LayoutComponentBase, for example
                // EComCurrencydenominations or ECommerceCustomers, which both name this layout.
                __builder2.AddContent(8, Body);
            }
            ));
            __builder.CloseComponent();
        }
        // Emitted outside the if, so these document-wide grid, button, toolbar, tab and toast
        // rules are present even while loading. Where rules repeat, the usual CSS precedence
        // decides. For .e-grid .e-headercell, the later #F5F6FA wins by source order over #eaf6ff.
        // For .e-grid td.e-active, the earlier #dbf0ff !important rule outranks the later
        // transparent one.
        __builder.AddMarkupContent(9, "<style>\n\n\t.e-grid {\n\t\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\t\n\t.e-grid .e-headercell {\n    background-color: #eaf6ff;\n}\n\n .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n}\n\n\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB ;\n\t}\n\n\t\n\t\n\t    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n.e-toolbar .e-tbar-btn{\n\t\tbackground-color: #2699FB  ;\n\t\tcolor:white;\n}\n\n\n\t.e-toolbar .e-tbar-btn:hover{\n\t\t\tbackground-color: #007FEB  ;\n\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons{\n\t\t\tcolor:white ;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white  ;\n\t}\n\n\t.e-grid .e-altrow {\n\t\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important ;\n\t\tcolor: #16794b !important ;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text{\n\t\tcolor:white  ;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #495057  ;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB  ;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\n\n\t\n</style>");
    }}
