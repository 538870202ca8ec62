/*
 * Wraps the help-and-support pages in the shared LayoutTemplate under module code "SUPT", but only
 * after the user's modules have loaded. OnInitializedAsync sets IsLoading, fetches the module
 * dictionary from SharedAuthService, and redirects when "SUPT" is missing. It then clears
 * IsLoading. BuildRenderTree renders the template, with a main-menu fragment and the routed Body,
 * only while Modules is set and IsLoading is false. The style block is emitted on every render,
 * whatever the load state.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.HelpandSupport
{
    [Authorize]
    public class HelpandSupportLayout : LayoutComponentBase
    {
        /// <summary>
        /// CSS gradient passed to LayoutTemplate as its MainMenuColor.
        /// </summary>
        private const string MenuGradient = "linear-gradient(to bottom right, #003460, #00aad4)";

        /// <summary>
        /// Where selectors repeat, the later rule of equal weight wins: .e-grid .e-headercell ends
        /// up #F5F6FA rather than #eaf6ff. The earlier !important background on .e-grid td.e-active
        /// still beats the later plain transparent value.
        /// </summary>
        private const string LayoutStyles = "<style>\n\n\t.e-grid {\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\n\t\t.e-grid .e-headercell {\n\t\t\tbackground-color: #eaf6ff;\n\t\t}\n\n\t\t.e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n\t\t}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n\t.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n\t}\n\n\t\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\n\n\t.fa-file-archive {\n\t\tcolor: #7a1045;\n\t}\n\n\t.fa-cloud-download {\n\t\tcolor: #7a1045;\n\t}\n\n\t.e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\t.e-toolbar .e-tbar-btn {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white;\n\t}\n\n\n\t\t.e-toolbar .e-tbar-btn:hover {\n\t\t\tbackground-color: #007FEB;\n\t\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons {\n\t\t\tcolor: white;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white;\n\t}\n\n\t.e-grid .e-altrow {\n\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important;\n\t\tcolor: #16794b !important;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n\t\tcolor: white;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #495057;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\n\n</style>";

        [Inject]
        public NavigationManager? NavManager { get; set; }
        [Inject]
        public SharedAuthService? authService { get; set; }


        /// <summary>
        /// Stays null until the fetch in OnInitializedAsync returns, and it is keyed by module
        /// code, which is checked against "SUPT".
        /// </summary>
        public Dictionary<string, Module>? Modules;
        public bool IsLoading { get; set; } = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until the fetch completes, only the style block renders, so the page body is hidden
            // during loading.
            if (Modules != null && !IsLoading)
            {
                // The fragment runs on its own builder, so its sequence numbers 5 and 6 do not
                // have to fit around the outer frames.
                RenderFragment mainMenu = menu =>
                {
                    menu.OpenComponent<MainMenuDropDownComp>(5);
                    menu.AddAttribute(6, "ModuleCode", "SUPT");
                    menu.CloseComponent();
                };
                // Body is the routed page's content, supplied by LayoutComponentBase.
                RenderFragment body = content => content.AddContent(8, Body);

                builder.OpenComponent<LayoutTemplate>(0);
                builder.AddAttribute(1, "ModuleName", "SUPT");
                // The cast makes the boxed attribute value a byte instead of an int literal.
                builder.AddAttribute(2, "SideBarId", (byte)9);
                builder.AddAttribute(3, "MainMenuColor", MenuGradient);
                builder.AddAttribute(4, "MainMenu", mainMenu);
                builder.AddAttribute(7, "Body", body);
                builder.CloseComponent();
            }
            builder.AddMarkupContent(9, LayoutStyles);
        }

        protected async override Task OnInitializedAsync()
        {
            try
            {

                // A render that happens during the await below sees this flag and skips the
                // template.
                IsLoading = true;

                Modules = await authService.GetUserModules();

                // Only a non-empty module set without a "SUPT" key redirects, to the first entry's
                // key used as a relative route.
                if (!Modules.ContainsKey("SUPT") && Modules.Count != 0)
                {
                    // Dictionary enumeration order is not part of its contract, so which module
                    // comes "first" is not guaranteed. For example, with keys "ACCT" and "CRM", it
                    // navigates to "ACCT" relative to the base URI.
                    NavManager?.NavigateTo(Modules.FirstOrDefault().Key);
                }
                // An empty module set sends the user to the application's base URI, because no
                // module route is available.
                if (Modules.Count == 0)
                {
                    NavManager.NavigateTo(""); 
                }


                IsLoading = false;
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack trace, but IsLoading then stays true, so the
                // template is never rendered.
                throw;
            }
        }


        [Inject]
        private IJSRuntime jsRunTime { get; set; }

        public bool SpinnerVisible { get; set; } = true;

    }
}
