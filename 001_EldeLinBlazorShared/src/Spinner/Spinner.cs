/*
 * Draws an SfSpinner whose Visible attribute follows SpinnerService.Visible, and re-renders
 * whenever the service raises OnVisibleChanged. The handler added in OnInitialized is removed in
 * Dispose.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Spinner
{
    /// <summary>
    /// The module frame's spinner: shown while SpinnerService says so.
    /// </summary>
    public class Spinner : ComponentBase, IDisposable
    {
        [Inject]
        public SpinnerService spinnerService { get; set; }

        protected override void OnInitialized()
        {
            spinnerService.OnVisibleChanged += Refresh;
        }

        private void Refresh()
        {
            // Marshals StateHasChanged onto the component's dispatcher, since the event can be
            // raised from any caller of the service.
            InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "Visible", spinnerService.Visible);
            builder.CloseComponent();
        }

        public void Dispose()
        {
            spinnerService.OnVisibleChanged -= Refresh;
        }
    }
}
