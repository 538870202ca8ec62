/*
 * Lays out product pages around child content, with a page title and flags for showing the sidebar
 * and toolbar. On initialization it loads a string dictionary for a fixed numeric key, then picks
 * a back arrow that points right for right-to-left languages and left otherwise. GoBack steps the
 * browser history back through JavaScript interop.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products
{
    public partial class ProductPagesLayout : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string PageTitle { get; set; } = string.Empty;

        [Parameter]
        public bool ShowSidebar { get; set; } = true;

        [Parameter]
        public bool ShowToolbar { get; set; } = true;

        [CascadingParameter]
        public Dictionary<string, string> Screens { get; set; } = new Dictionary<string, string>();

        [Inject]
        public IDictionaryService Dictionary { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private helper.LanguageHelper _languageHelper { get; set; }

        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        public string BackIcon { get; set; } = string.Empty;
        public bool dic { get; set; }

        public bool SidebarToggle { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If this call throws, dic stays false, PDictionary keeps its empty default and
                // BackIcon stays empty, because the icon is chosen only after the load succeeds.
                PDictionary = await Dictionary.GetDictionary(38);
                dic = true;

                if (_languageHelper.IsRTL)
                {
                    BackIcon = "fa-solid fa-arrow-right";
                }
                else
                {
                    BackIcon = "fa-solid fa-arrow-left";
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, so the component still renders with
                // those defaults.
                Console.WriteLine(ex.Message);
            }
        }

        public async Task GoBack()
        {
            // The browser's history decides where this goes, so it returns to the previously
            // visited page rather than to a fixed route.
            await JSRuntime.InvokeVoidAsync("history.back");
        }
    }
}
