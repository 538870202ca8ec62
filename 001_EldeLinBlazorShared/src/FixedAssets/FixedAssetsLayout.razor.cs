/*
 * Layout for the fixed-assets pages. During initialization it fetches the current user's modules
 * from the injected auth service. If the user has no "FA" module, it redirects to the first module
 * key, or to the root when the user has no modules at all. Once the modules are loaded and the
 * loading flag is cleared, it renders the shared LayoutTemplate with module code "FA", sidebar id
 * 3, a main-menu dropdown for "FA" and the routed page as the body. A fixed style block is
 * appended on every render.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    public class FixedAssetsLayout : LayoutComponentBase
    {
        /// <summary>
        /// CSS overrides for Syncfusion grid, button, toolbar, tab, numeric-input and toast
        /// classes. It is added as raw markup on every render, including while the modules are
        /// still loading.
        /// </summary>
        private const string LayoutStyles = "<style>\n\n    .e-grid {\n        box-shadow: 0px 3px 6px #00000029;\n    }\n\n        .e-grid .e-headercell {\n            background-color: #eaf6ff;\n        }\n\n        .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n            background-color: #dbf0ff !important;\n        }\n\n        .e-grid td.e-active {\n            background: #dbf0ff !important;\n        }\n\n    .e-btn.e-primary {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n    }\n\n        .e-btn.e-primary:hover {\n            background-color: #007FEB;\n        }\n\n    \n\n    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n        background-color: #bb2d3b !important;\n    }\n\n\n    .e-btn.e-flat.e-danger:hover {\n        background-color: #bb2d3b !important;\n    }\n\n    .e-toolbar .e-tbar-btn {\n        background-color: #2699FB !important;\n        color: white;\n    }\n\n\n        .e-toolbar .e-tbar-btn:hover {\n            background-color: #007FEB;\n        }\n\n        .e-toolbar .e-tbar-btn.e-btn .e-icons {\n            color: white;\n        }\n\n    .e-grid .e-headercell {\n        background-color: #F5F6FA;\n    }\n\n    .e-toolbar.e-control, .e-toolbar-items {\n        background-color: white;\n    }\n\n    .e-grid .e-altrow {\n        background-color: #F1F9FF;\n    }\n\n    .e-grid .e-spinner-pane {\n        display: none;\n    }\n\n    .e-gridheader .e-table {\n        border: none;\n    }\n\n    .e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n        display: none;\n    }\n\n    .e-grid .e-summaryrow .e-summarycell {\n        background-color: #F5F6FA;\n    }\n\n    .e-grid td.e-updatedtd {\n        background-color: #d1e7dd !important;\n        color: #16794b !important;\n    }\n\n    .e-grid td.e-active {\n        background-color: transparent;\n    }\n\n    .e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n        color: white;\n    }\n    /*...*/\n    .e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n        color: #495057;\n    }\n\n    .e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n        color: #2699FB;\n    }\n\n    .e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n        background-color: #2699FB;\n        color: white;\n    }\n\n    .e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n        color: white;\n    }\n\n</style>";

        [Inject]
        public NavigationManager NavManager { get; set; }
        [Inject]
        private SharedAuthService SolvatroService { get; set; }
        [Inject]
        public SharedAuthService authService { get; set; }

        [Inject]
        private IJSRuntime jsRunTime { get; set; }

        public helper.SideBarParaClass Dashboard { get; set; } = new helper.SideBarParaClass();
        public helper.SideBarParaClass Assets { get; set; } = new helper.SideBarParaClass();
        public helper.SideBarParaClass AssetsPO { get; set; } = new helper.SideBarParaClass();


        /// <summary>
        /// This default is passed unchanged to LayoutTemplate unless a parent supplies a different
        /// value.
        /// </summary>
        [Parameter]
        public string MainMenuColor { get; set; } = "linear-gradient(to bottom right, #00352e, #1d5b53)";


        /// <summary>
        /// The field stays null until GetUserModules returns, and the render guard checks for that
        /// null.
        /// </summary>
        public Dictionary<string, Module> Modules;
        public bool IsLoading { get; set; }
        public bool SpinnerVisible { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until the modules have loaded, the layout renders only the style block and no menu
            // or page body.
            if (Modules != null && !IsLoading)
            {
                builder.OpenComponent<LayoutTemplate>(0);
                builder.AddAttribute(1, "ModuleName", "FA");
                builder.AddAttribute(2, "SideBarId", (byte)3);
                builder.AddAttribute(3, "MainMenuColor", MainMenuColor);
                builder.AddAttribute(4, "MainMenu", (RenderFragment)(menuBuilder =>
                {
                    menuBuilder.OpenComponent<MainMenuDropDownComp>(5);
                    menuBuilder.AddAttribute(6, "ModuleCode", "FA");
                    menuBuilder.CloseComponent();
                }));
                builder.AddAttribute(7, "Body", (RenderFragment)(bodyBuilder =>
                {
                    // Body is the content of the routed page that uses this layout, placed inside
                    // the template's body slot.
                    bodyBuilder.AddContent(8, Body);
                }));
                builder.CloseComponent();
            }
            builder.AddMarkupContent(9, LayoutStyles);
        }

        protected async override Task OnInitializedAsync()
        {
            try
            {
                // ComponentBase renders once when this method first yields at the await, so that
                // render sees IsLoading true and shows only the styles.
                IsLoading = true;
                Modules = await authService.GetUserModules();

                // If the user lacks "FA" but has other modules, navigation goes to the first key
                // in the dictionary's enumeration order, used as a relative URL. For example, with
                // modules "AC" and "HR" in that order, this navigates to "AC".
                if (!Modules.ContainsKey("FA") && Modules.Count != 0)
                {
                    NavManager.NavigateTo(Modules.FirstOrDefault().Key);
                }
                if (Modules.Count == 0)
                {
                    // An empty string resolves to the app's base URI.
                    NavManager.NavigateTo("");
                }

                // The flag is cleared even after a redirect has been requested, so the template
                // can render until the navigation takes effect.
                IsLoading = false;
            }
            catch (Exception)
            {

                // The exception is rethrown unchanged; IsLoading stays true, so the template is
                // not rendered.
                throw;
            }
        }
    }
}
