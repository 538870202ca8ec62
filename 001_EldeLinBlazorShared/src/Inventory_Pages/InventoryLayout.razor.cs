/*
 * Renders the shared shell layout for pages of the "INV" module and sends users who lack that
 * module elsewhere. OnInitializedAsync loads the user's modules from the injected auth service and
 * sets IsLoading around that call. BuildRenderTree shows nothing but styles until Modules is set
 * and IsLoading is false. It then wraps the routed page Body in LayoutTemplate with an "INV"
 * main-menu dropdown. A fixed style block is written on every render pass.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class InventoryLayout : LayoutComponentBase
	{
		/// <summary>
		/// Raw style markup that BuildRenderTree adds after the layout, whether or not it is
		/// loading. Its overrides for grid, toolbar, tab, numeric input and toast classes therefore
		/// take effect even on the first, empty render.
		/// </summary>
		private const string LayoutStyles = "<style>\n\n\t\n\t.e-grid .e-headercell {\n    background-color: #eaf6ff;\n}\n\n .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n}\n\n\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB ;\n\t}\n\n\t\n\t\n\t    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n.e-toolbar .e-tbar-btn{\n\t\tbackground-color: #2699FB  ;\n\t\tcolor:white;\n}\n\n\n\t.e-toolbar .e-tbar-btn:hover{\n\t\t\tbackground-color: #007FEB  ;\n\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons{\n\t\t\tcolor:white ;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white  ;\n\t}\n\n\t.e-grid .e-altrow {\n\t\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important ;\n\t\tcolor: #16794b !important ;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text{\n\t\tcolor:white  ;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #2699FB;\n\t\tborder: 1px solid #dee2e6;\n\t\tborder-radius: 4px 4px 0 0;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB  ;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\t\n\n\t.e-toolbar .e-tbar-btn {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white !important;\n\t}\n\n\t\t.e-toolbar .e-tbar-btn:hover {\n\t\t\tbackground-color: #007FEB !important;\n\t\t}\n\n\t.e-toolbar .e-toolbar-item .e-tbar-btn .e-tbar-btn-text {\n\t\tcolor: white !important;\n\t}\n</style>";

		[Inject] public NavigationManager NavManager { get; set; }

		[Inject] public SharedAuthService authService { get; set; }

		[Inject] IJSRuntime jsRunTime { get; set; }

		/// <summary>
		/// Stays null until GetUserModules returns; keys are module codes checked against "INV" and
		/// used as navigation targets.
		/// </summary>
		public Dictionary<string, Module> Modules;

		public bool IsLoading { get; set; } = false;

		public bool SpinnerVisible { get; set; } = true;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// On the first render the await has not finished, so Modules is null and only the
			// styles are output; Blazor renders again once OnInitializedAsync completes.
			if (Modules != null && !IsLoading)
			{
				builder.OpenComponent<LayoutTemplate>(0);
				builder.AddAttribute(1, "ModuleName", "INV");
				builder.AddAttribute(2, "SideBarId", (byte)2);
				builder.AddAttribute(3, "MainMenuColor", "linear-gradient(to bottom right, #1D2671, #f80759)");
				// Sequence numbers inside each RenderFragment lambda belong to that fragment's own
				// builder and only need to stay constant between renders.
				builder.AddAttribute(4, "MainMenu", (RenderFragment)(menuBuilder =>
				{
					menuBuilder.OpenComponent<MainMenuDropDownComp>(5);
					menuBuilder.AddAttribute(6, "ModuleCode", "INV");
					menuBuilder.CloseComponent();
				}));
				builder.AddAttribute(7, "Body", (RenderFragment)(bodyBuilder =>
				{
					// Forwards the routed page content into the template's Body parameter.
					bodyBuilder.AddContent(8, Body);
				}));
				builder.CloseComponent();
			}
			builder.AddMarkupContent(9, LayoutStyles);
		}

		protected override async Task OnInitializedAsync()
		{
			try
			{
				// Set before the await so a render triggered during the call still skips the
				// layout.
				IsLoading = true;
                Modules = await authService.GetUserModules();
                // A user with modules but no "INV" entry is sent to the first key. For example,
                // modules {"HR", "ACC"} navigate to "HR", relative to the app base URI.
                if (!Modules.ContainsKey("INV") && Modules.Count != 0)
					NavManager.NavigateTo(Modules.FirstOrDefault().Key);

				// An empty module list goes to the base URI instead, since there is no key to
				// pick.
				if (Modules.Count == 0)
				{
					NavManager.NavigateTo("");

				}
				// Runs after any NavigateTo call, so the layout may still render briefly before
				// navigation takes over.
				IsLoading = false;
				

			}
			catch (Exception)
			{

                // A bare throw rethrows the original exception with its stack trace unchanged.
                throw;
			}
		}

		
    }

}
