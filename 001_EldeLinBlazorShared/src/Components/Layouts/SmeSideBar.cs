using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// Side bar of the simple layout: the menus of the module in use, as SmeLinks draws them. The
    /// module is the one in the address (Sme/{ModuleCode}), or else the one last chosen, which the
    /// home page and the module list keep under "ActiveModule".
    /// </summary>
    public class SmeSideBar : ComponentBase, IDisposable
    {
        [Inject]
        public NavigationManager navigationManager { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public string ModuleCode { get; set; }

        protected override async Task OnInitializedAsync()
        {
            navigationManager.LocationChanged += HandleLocationChanged;
            await FindModule();
        }

        private async void HandleLocationChanged(object sender, LocationChangedEventArgs e)
        {
            string previous = ModuleCode;
            await FindModule();
            if (previous != ModuleCode)
            {
                await InvokeAsync(StateHasChanged);
            }
        }

        private async Task FindModule()
        {
            string path = navigationManager.ToBaseRelativePath(navigationManager.Uri).Split('?', '#')[0];
            string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length > 1 && segments[0].Equals("Sme", StringComparison.OrdinalIgnoreCase))
            {
                ModuleCode = segments[1];
            }
            else
            {
                ModuleCode = await localStorage.GetItemAsStringAsync("ActiveModule");
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!string.IsNullOrEmpty(ModuleCode))
            {
                builder.OpenComponent<SmeLinks>(0);
                builder.AddAttribute(1, "ModuleCode", ModuleCode);
                builder.CloseComponent();
            }
        }

        public void Dispose()
        {
            navigationManager.LocationChanged -= HandleLocationChanged;
        }
    }
}
