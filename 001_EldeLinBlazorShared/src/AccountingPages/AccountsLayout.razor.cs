/*
 * Wraps the accounting area's pages in the shared LayoutTemplate, but only once the user's module
 * list has loaded. OnInitializedAsync fetches the modules and redirects users who lack the "ACC"
 * module. BuildRenderTree reads Modules and IsLoading to decide whether to draw the layout. A CSS
 * block that overrides Syncfusion grid, toolbar and button classes is emitted on every render,
 * including while loading.
 */
using System;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.AccountingPages;

public class AccountsLayout: LayoutComponentBase
{
       /// <summary>
       /// Added through AddMarkupContent, so it is inserted as HTML rather than escaped text, and
       /// it restyles the Syncfusion e- classes anywhere this layout is shown.
       /// </summary>
       private const string LayoutStyles =
            "<style>\n\n" +
            "\t.e-grid {\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t}\n\n" +
            "\t\t.e-grid .e-headercell {\n\t\t\tbackground-color: #eaf6ff;\n\t\t}\n\n" +
            "\t\t.e-grid.e-gridhover tr.e-row:hover .e-rowcell:not(.e-cellselectionbackground):not(.e-active):not(.e-updatedtd):not(.e-indentcell) {\n\t\t\tbackground-color: #dbf0ff !important;\n\t\t}\n\n" +
            "\t\t.e-grid td.e-active {\n\t\t\tbackground: #dbf0ff;\n\t\t}\n\n" +
            "\t.e-btn.e-primary {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white;\n\t\tborder: none;\n\t}\n\n" +
            "\t\t.e-btn.e-primary:hover {\n\t\t\tbackground-color: #007FEB !important;\n\t\t}\n\n" +
            "\t.e-toolbar .e-tbar-btn {\n\t\tbackground-color: #2699FB !important;\n\t\tcolor: white;\n\t}\n\n\n" +
            "\t\t.e-toolbar .e-tbar-btn:hover {\n\t\t\tbackground-color: #007FEB !important;\n\t\t}\n\n" +
            "\t\t.e-toolbar .e-tbar-btn.e-btn .e-icons {\n\t\t\tcolor: white !important;\n\t\t}\n\n" +
            "\t.e-grid .e-headercell {\n\t\tbackground-color: #F5F6FA !important;\n\t}\n\n" +
            "\t.e-toolbar.e-control, .e-toolbar-items {\n\t\tbackground-color: white !important;\n\t}\n\n" +
            "\t.e-grid .e-altrow {\n\t\tbackground-color: #F1F9FF;\n\t}\n\n" +
            "\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n" +
            "\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n" +
            "\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n" +
            "\t.e-grid .e-summaryrow .e-summarycell {\n\t\tbackground-color: #F5F6FA !important;\n\t}\n\n" +
            "\t.e-grid td.e-updatedtd {\n\t\tbackground-color: #F1F9FF !important;\n\t\tcolor: #212529 !important;\n\t}\n\n" +
            "\t.e-toolbar .e-toolbar-items .e-toolbar-item.e-overlay .e-tbar-btn-text {\n\t\tcolor: white !important;\n\t}\n" +
            "</style>";

       /// <summary>
       /// Maps module codes to modules and is filled by OnInitializedAsync; it stays null until
       /// that call returns, which keeps the layout from rendering.
       /// </summary>
       public Dictionary<string,Module> Modules;
       [Inject] public NavigationManager NavManager { get; set; }
       [Inject] public SharedAuthService authService { get; set; } 
        public bool IsLoading { get; set; } 
       [Inject]
        private IJSRuntime jsRunTime { get; set; }
       public bool SpinnerVisible { get; set; } = true;
       /// <summary>
       /// A CSS background value passed unchanged to LayoutTemplate; the default is a gradient, so
       /// any CSS background expression fits here.
       /// </summary>
       [Parameter]
       public string MainMenuColor { get; set; } = "linear-gradient(to bottom right,#191654, #43c6ac)";

       /// <summary>
       /// Sequence numbers are fixed literals so Blazor's diff can match frames across renders, and
       /// attributes must come straight after OpenComponent. The numbers inside the inner fragments
       /// continue the count instead of restarting.
       /// </summary>
       protected override void BuildRenderTree(RenderTreeBuilder builder)
       {
            // While loading, or before Modules is set, only the style block renders, so Body is
            // not shown while the user's access is still being checked.
            if (Modules != null && !IsLoading)
            {
                builder.OpenComponent<LayoutTemplate>(0);
                builder.AddAttribute(1, "ModuleName", "ACC");
                builder.AddAttribute(2, "SideBarId", (byte)1);
                builder.AddAttribute(3, "DropDownLink", "black");
                builder.AddAttribute(4, "MainMenuColor", MainMenuColor);
                builder.AddAttribute(5, "MainMenu", (RenderFragment)(menuBuilder =>
                {
                    menuBuilder.OpenComponent<MainMenuDropDownComp>(6);
                    menuBuilder.AddAttribute(7, "ModuleCode", "ACC");
                    menuBuilder.CloseComponent();
                }));
                builder.AddAttribute(8, "Body", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.AddContent(9, Body);
                }));
                builder.CloseComponent();
            }
            builder.AddMarkupContent(10, LayoutStyles);
       }

       protected async override Task OnInitializedAsync()
       {
            try
            {
                IsLoading=true;
                Modules = await authService.GetUserModules();
                // Example: modules {"INV","HR"} with no "ACC" navigate to "INV", the first key in
                // enumeration order, resolved against the app's base URI. An empty dictionary
                // skips this branch and is handled below.
                if(!Modules.ContainsKey("ACC") && Modules.Count!=0)
                {
                    NavManager.NavigateTo(Modules.FirstOrDefault().Key);
                }
                if (Modules.Count == 0)
                {
                    // A user with no modules at all is sent to the base URI.
                    NavManager.NavigateTo("");
                }
                // Reached only if GetUserModules did not throw; clearing the flag lets
                // BuildRenderTree draw the layout on the render that follows the awaited task.
                IsLoading=false;
            }
            catch (Exception)
            {

                throw;
            }
       }
}
