/*
 * Wraps project pages. It first fetches the modules the signed-in user may use. If that set is
 * empty the user is sent to the application root. If the set lacks "PRJ", the user is sent to the
 * address named by the first module's key. Otherwise the routed page body is placed inside
 * LayoutTemplate with a gradient main-menu color and a Tabs menu. The style block is emitted on
 * every render, even while modules are loading.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Project
{
    public class ProjectLayout : LayoutComponentBase
    {
		[Inject]
		private IJSRuntime jsRunTime { get; set; }


		[Inject]
		public NavigationManager NavManager { get; set; }
		[Inject]
		public SharedAuthService authService { get; set; }
		/// <summary>
		/// Keyed by module code. The keys double as navigation targets in OnInitializedAsync.
		/// </summary>
		public Dictionary<string, Module> Modules;
		/// <summary>
		/// True for the whole module fetch. Together with the null check on Modules, it hides the
		/// layout and the page body until the fetch finishes.
		/// </summary>
		public bool IsLoading { get; set; }
		public bool SpinnerVisible { get; set; } = true;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The routed page inside Body is not built until modules have loaded, so the page's
			// own initialization starts only after this check passes.
			if (Modules != null && !IsLoading)
			{
				builder.OpenComponent<LayoutTemplate>(0);
				builder.AddAttribute(1, "MainMenuColor", "linear-gradient(to bottom right, #1D2671, #f80759)");
				builder.AddAttribute(2, "MainMenu", (RenderFragment)(menuBuilder =>
				{
					menuBuilder.OpenComponent<Tabs>(3);
					menuBuilder.CloseComponent();
				}));
				builder.AddAttribute(4, "Body", (RenderFragment)(bodyBuilder =>
				{
					bodyBuilder.AddContent(5, Body);
				}));
				builder.CloseComponent();
			}
			// Outside the condition, so the grid, toolbar, tab and toast styling is present even
			// during loading.
			builder.AddMarkupContent(6, "<style>\n\n\t.e-grid {\n\t\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\t\n\t.e-grid .e-headercell {\n    background-color: #eaf6ff;\n}\n\n .e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n}\n\n\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff !important;\n\t\t}\n\n.e-btn.e-primary {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t\tborder: none;\n}\n\n\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB ;\n\t}\n\t\n\t    .e-control.e-btn.e-lib.e-flat.e-edit-delete.e-Deletebutton.e-icon-btn:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n\n\n\t.e-btn.e-flat.e-danger:hover {\n\t\tbackground-color: #bb2d3b !important;\n\t}\n.e-toolbar .e-tbar-btn{\n\t\tbackground-color: #2699FB  ;\n\t\tcolor:white;\n}\n\n\n\t.e-toolbar .e-tbar-btn:hover{\n\t\t\tbackground-color: #007FEB  ;\n\t}\n\n\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons{\n\t\t\tcolor:white ;\n\t\t}\n\n\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white  ;\n\t}\n\n\t.e-grid .e-altrow {\n\t\t\tbackground-color: #F1F9FF;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA  ;\n\t}\n\n\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #d1e7dd !important ;\n\t\tcolor: #16794b !important ;\n\t}\n\n\t.e-grid td.e-active {\n\t\tbackground-color: transparent;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text{\n\t\tcolor:white  ;\n\t}\n\t/*...*/\n\t.e-tab .e-tab-header .e-toolbar-item .e-tab-wrap {\n\t\tcolor: #495057  ;\n\t}\n\n\t.e-tab .e-tab-header .e-toolbar-item.e-active.e-ileft .e-tab-text, .e-tab .e-tab-header .e-toolbar-item.e-active.e-iright .e-tab-text {\n\t\tcolor: #2699FB  ;\n\t}\n\n\t.e-toast-container .e-toast .e-toast-close-icon.e-blazor-toast-close-icon:hover {\n\t\tbackground-color: #2699FB;\n\t\tcolor: white;\n\t}\n\n\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-icons {\n\t\tcolor: white;\n\t}\n\n\t\n</style>");
		}

		protected override async Task OnInitializedAsync()
		{
			try
			{
				IsLoading = true;
				// If this call throws, IsLoading stays true and the exception propagates through
				// the rethrow below.
				Modules = await authService.GetUserModules();


				// ******************* CHECK IF PAGE IS PRJ OR NOT ******************** //

				if (!Modules.ContainsKey("PRJ") && Modules.Count != 0)
				{
					// Example: with modules {"HR", "FIN"} and no "PRJ", the first enumerated key,
					// say "HR", is passed as a relative address and resolves against the base URI
					// to /HR. The Count check above keeps FirstOrDefault away from an empty
					// dictionary, where it would yield a null key.
					NavManager.NavigateTo(Modules.FirstOrDefault().Key);
				}
				
				
				// ******************* IF USER PERMS IS EMPTY REDIRECT HOME ******************** //
				if (Modules.Count == 0)
				{
					// An empty string resolves to the application's base address.
					NavManager.NavigateTo("");
				}

				// NavigateTo does not end this method, so the flag is still cleared after a
				// redirect has been requested.
				IsLoading = false;
			}
			catch (Exception)
			{
				throw;
			}
		}



	}
}
