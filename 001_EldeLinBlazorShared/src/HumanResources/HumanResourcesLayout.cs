/*
 * Layout for the HR pages. It loads the user's modules once, during initialization, and only after
 * loading ends does it render the shared LayoutTemplate with the HR menu and the page Body. A user
 * whose modules lack HR is sent to the first module's key, and a user with no modules goes to the
 * app's base address. The style block is rendered on every pass, even while loading, and restyles
 * the grids, buttons, toolbars, tabs and toasts.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.HumanResources
{
    /// <summary>
    /// Layout for the HR pages: renders the shared template with the HR side menu once the user's
    /// modules have loaded, and sends users without the HR module elsewhere.
    /// </summary>
    public class HumanResourcesLayout : LayoutComponentBase
    {
        /// <summary>
        /// Rules apply in order, so where a selector repeats, the later rule wins unless the
        /// earlier one is marked !important, as with td.e-active.
        /// </summary>
        private const string LayoutStyles = "<style>\n\n    .e-grid {\n        box-shadow: 0px 3px 6px #00000029;\n    }\n\n        .e-grid .e-headercell {\n            background-color: #eaf6ff;\n        }\n\n        .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n            background-color: #dbf0ff !important;\n        }\n\n        .e-grid td.e-active {\n            background: #dbf0ff !important;\n        }\n\n    .e-btn.e-primary {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n    }\n\n        .e-btn.e-primary:hover {\n            background-color: #007FEB;\n        }\n\n    \n\n    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n        background-color: #bb2d3b !important;\n    }\n\n\n    .e-btn.e-flat.e-danger:hover {\n        background-color: #bb2d3b !important;\n    }\n\n    .e-toolbar .e-tbar-btn {\n        background-color: #2699FB !important;\n        color: white;\n    }\n\n\n        .e-toolbar .e-tbar-btn:hover {\n            background-color: #007FEB;\n        }\n\n        .e-toolbar .e-tbar-btn.e-btn .e-icons {\n            color: white;\n        }\n\n    .e-grid .e-headercell {\n        background-color: #F5F6FA;\n    }\n\n    .e-toolbar.e-control, .e-toolbar-items {\n        background-color: white;\n    }\n\n    .e-grid .e-altrow {\n        background-color: #F1F9FF;\n    }\n\n    .e-grid .e-spinner-pane {\n        display: none;\n    }\n\n    .e-gridheader .e-table {\n        border: none;\n    }\n\n    .e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n        display: none;\n    }\n\n    .e-grid .e-summaryrow .e-summarycell {\n        background-color: #F5F6FA;\n    }\n\n    .e-grid td.e-updatedtd {\n        background-color: #d1e7dd !important;\n        color: #16794b !important;\n    }\n\n    .e-grid td.e-active {\n        background-color: transparent;\n    }\n\n    .e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n        color: white;\n    }\n    /*...*/\n    .e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n        color: #495057;\n    }\n\n    .e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n        color: #2699FB;\n    }\n\n    .e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n        background-color: #2699FB;\n        color: white;\n    }\n\n    .e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n        color: white;\n    }\n\n</style>";

        [Inject]
        public NavigationManager NavManager { get; set; }
        [Inject]
        public SharedAuthService authService { get; set; }

        /// <summary>
        /// A CSS background value passed on to LayoutTemplate; the default is a gradient.
        /// </summary>
        [Parameter]
        public string MainMenuColor { get; set; } = "linear-gradient(to bottom right, #141E30, #2f4e70)";

        /// <summary>
        /// Null until GetUserModules answers. Keys are module codes such as HR, and a key is also
        /// used as a navigation path.
        /// </summary>
        public Dictionary<string, Module> Modules;
        public bool IsLoading { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Before loading finishes, including the render made while OnInitializedAsync awaits,
            // only the styles appear, so no page body shows before access is checked.
            if (Modules != null && !IsLoading)
            {
                builder.OpenComponent<LayoutTemplate>(0);
                builder.AddAttribute(1, "ModuleName", "HR");
                builder.AddAttribute(2, "SideBarId", (byte)12);
                builder.AddAttribute(3, "MainMenuColor", MainMenuColor);
                // MainMenu and Body are passed as render fragments, so LayoutTemplate decides
                // where they appear.
                builder.AddAttribute(4, "MainMenu", (RenderFragment)(menuBuilder =>
                {
                    menuBuilder.OpenComponent<MainMenuDropDownComp>(5);
                    menuBuilder.AddAttribute(6, "ModuleCode", "HR");
                    menuBuilder.CloseComponent();
                }));
                builder.AddAttribute(7, "Body", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.AddContent(8, Body);
                }));
                builder.CloseComponent();
            }
            builder.AddMarkupContent(9, LayoutStyles);
        }

        protected async override Task OnInitializedAsync()
        {
            IsLoading = true;
            Modules = await authService.GetUserModules();
            // Modules without HR send the user to the first key the dictionary enumerates; for
            // example {INV, ACC} navigates to INV. The Count check keeps this apart from the empty
            // case below.
            if (!Modules.ContainsKey("HR") && Modules.Count != 0)
            {
                NavManager.NavigateTo(Modules.FirstOrDefault().Key);
            }
            if (Modules.Count == 0)
            {
                // An empty path resolves to the app's base URI.
                NavManager.NavigateTo("");
            }
            // Reset even after NavigateTo, so the layout renders normally if it stays on screen.
            IsLoading = false;
        }
    }
}
