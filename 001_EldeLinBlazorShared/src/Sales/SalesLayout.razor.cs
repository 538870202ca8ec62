/*
 * Layout for Sales pages: on init it asks the auth service for the user's modules and may navigate
 * away, and rendering waits on that load. Until Modules is set and IsLoading is false, only the
 * style block renders. After that, LayoutTemplate gets the "SAL" module name, sidebar 7, a
 * gradient, the module's dropdown menu and the page Body. The style block is emitted on every
 * render, so its grid, toolbar, button, tab and toast rules hold during loading too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;

using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;

namespace EldeLin.Blazor.Shared.Sales
{
    public partial class SalesLayout : LayoutComponentBase
    {
        [Inject] public NavigationManager NavManager { get; set; }
        [Inject] public SharedAuthService authService { get; set; }
        [Inject] private IJSRuntime jsRunTime { get; set; }

        /// <summary>
        /// Null until GetUserModules returns; whether it has the "SAL" key decides if the user
        /// stays, and another key serves as the navigation target.
        /// </summary>
        public Dictionary<string, Module> Modules;

        /// <summary>
        /// True while the module load is awaited; BuildRenderTree skips the template while it is
        /// set.
        /// </summary>
        public bool IsLoading { get; set; }
        public bool SpinnerVisible { get; set; } = true;
        /// <summary>
        /// Loads the user's modules and may redirect before the template shows. With no modules the
        /// user goes to the base URI. With modules but no "SAL" key, the user goes to the first
        /// module's key as a relative path.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Set before the await, so a render at that point shows no template.
                IsLoading = true;
                // A null result would make ContainsKey throw, and the catch rethrows it.
                Modules = await authService.GetUserModules();

                if (!Modules.ContainsKey("SAL") && Modules.Count > 0)
                {
                    // Takes the first pair in the dictionary's enumeration order. A key such as
                    // "INV" resolves against the base URI, giving base + "INV".
                    NavManager.NavigateTo(Modules.FirstOrDefault().Key);
                }

                if (Modules.Count == 0)
                {
                    NavManager.NavigateTo("");
                }

                // NavigateTo does not end the method, so this line also runs after a redirect, and
                // the template may render for the current page before navigation completes.
                IsLoading = false;
            }
            catch (Exception ex)
            {
                // throw; keeps the original stack trace, and IsLoading stays true, so the template
                // is not rendered.
                throw;
            }
        }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {

            if (Modules != null && !IsLoading)
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.LayoutTemplate>(0);
                __builder.AddAttribute(1, "ModuleName", "SAL");
                __builder.AddAttribute(2, "SideBarId", (Byte)7);
                __builder.AddAttribute(3, "MainMenuColor", "linear-gradient(to bottom right, #5a9646, #aadc82)");
                // The menu is a separate RenderFragment; its sequence numbers belong to its own
                // builder.
                __builder.AddAttribute(4, "MainMenu", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.MainMenuDropDownComp>(5);
                    __builder2.AddAttribute(6, "ModuleCode", "SAL");
                    __builder2.CloseComponent();
                }));
                // Passes the routed page's content through, so pages using this layout render
                // inside the template's body slot.
                __builder.AddAttribute(7, "Body", (RenderFragment)((__builder2) => {
                    __builder2.AddContent(8, Body);
                }));
                __builder.CloseComponent();

            }
            // Later rules of equal specificity win, so .e-grid .e-headercell ends up #F5F6FA, not
            // #eaf6ff. The earlier !important background on td.e-active beats the later plain
            // transparent rule.
            __builder.AddMarkupContent(9, "<style>\r\n\r\n\t.e-grid {\r\n\t\t\tbox-shadow: 0px 3px 6px #00000029;\r\n\t}\r\n\t\r\n\t.e-grid .e-headercell {\r\n    background-color: #eaf6ff;\r\n}\r\n\r\n .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\r\n\t\t\tbackground-color: #dbf0ff !important;\r\n}\r\n\r\n\t\t.e-grid td.e-active {\r\n\t\t\tbackground: #dbf0ff !important;\r\n\t\t}\r\n\r\n.e-btn.e-primary {\r\n\t\tbackground-color: #2699FB;\r\n\t\tcolor: white;\r\n\t\tborder: none;\r\n}\r\n\r\n\t.e-btn.e-primary:hover {\r\n\t\t\tbackground-color: #007FEB ;\r\n\t}\r\n\r\n\t\r\n\t\r\n\t    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\r\n\t\tbackground-color: #bb2d3b !important;\r\n\t}\r\n\r\n\r\n\t.e-btn.e-flat.e-danger:hover {\r\n\t\tbackground-color: #bb2d3b !important;\r\n\t}\r\n.e-toolbar .e-tbar-btn{\r\n\t\tbackground-color: #2699FB !important  ;\r\n}\r\n\r\n\r\n\t.e-toolbar .e-tbar-btn:hover{\r\n\t\t\tbackground-color: #007FEB  !important;\r\n\t}\r\n\r\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons{\r\n\t\t\tcolor:white ;\r\n\t\t}\r\n\r\n\t.e-grid .e-headercell {\r\n\t\tbackground-color: #F5F6FA  ;\r\n\t}\r\n\r\n\t.e-toolbar.e-control, .e-toolbar-items {\r\n\t\tbackground-color: white  ;\r\n\t}\r\n\r\n\t.e-grid .e-altrow {\r\n\t\t\tbackground-color: #F1F9FF;\r\n\t}\r\n\r\n\t.e-grid .e-spinner-pane {\r\n\t\tdisplay: none;\r\n\t}\r\n\r\n\t.e-gridheader .e-table {\r\n\t\tborder: none;\r\n\t}\r\n\r\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\r\n\t\tdisplay: none;\r\n\t}\r\n\r\n\t.e-grid .e-summaryrow .e-summarycell {\r\n\t\tbackground-color: #F5F6FA  ;\r\n\t}\r\n\r\n\t.e-grid td.e-updatedtd {\r\n\t\tbackground-color: #d1e7dd !important ;\r\n\t\tcolor: #16794b !important ;\r\n\t}\r\n\r\n\t.e-grid td.e-active {\r\n\t\tbackground-color: transparent;\r\n\t}\r\n\r\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text{\r\n\t\tcolor:white  ;\r\n\t}\r\n\t/*...*/\r\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\r\n\t\tcolor: #495057  ;\r\n\t}\r\n\r\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\r\n\t\tcolor: #2699FB  ;\r\n\t}\r\n\r\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\r\n\t\tbackground-color: #2699FB;\r\n\t\tcolor: white;\r\n\t}\r\n\r\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\r\n\t\tcolor: white;\r\n\t}\r\n\r\n\t\r\n</style>");
        }
    }
}
