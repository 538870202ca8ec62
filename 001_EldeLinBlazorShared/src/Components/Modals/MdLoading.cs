/*
 * Subscribes to LoadingService.OnChange on initialisation and re-renders on every change, drawing
 * a full-screen LoadingSpinner only while the service reports IsLoading and nothing otherwise.
 * Dispose unsubscribes, so the service stops calling the component after it has been removed.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Modals
{
    /// <summary>
    /// Full-screen loading overlay of the layout, shown while LoadingService has operations
    /// running.
    /// </summary>
    public class MdLoading : ComponentBase, IDisposable
    {
        [Inject]
        public LoadingService loadingService { get; set; }

        protected override void OnInitialized()
        {
            loadingService.OnChange += Refresh;
        }

        private void Refresh()
        {
            // InvokeAsync is used because OnChange may be raised by code running outside this
            // component's render context.
            InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (loadingService.IsLoading)
            {
                builder.OpenComponent<LoadingSpinner>(0);
                builder.AddAttribute(1, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.CloseComponent();
            }
        }

        public void Dispose()
        {
            loadingService.OnChange -= Refresh;
        }
    }
}
