/*
 * Renders one SfToast with a five-second timeout and a close button, and keeps a reference to it.
 * It subscribes to Toast_Service.Shown on initialisation, so each raised message becomes a toast.
 * Dispose removes that handler, so a page that is gone stops receiving messages.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Notifications;

namespace EldeLin.Blazor.Shared.Shared
{
    /// <summary>
    /// A page's own toast: shows the messages sent through Toast_Service, styled by their level.
    /// </summary>
    public class Toast : ComponentBase, IDisposable
    {
        [Inject] public Toast_Service ToastService { get; set; }

        private SfToast toast;

        protected override void OnInitialized()
        {
            ToastService.Shown += Show;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            // Syncfusion's Timeout is in milliseconds, so 5000 means five seconds.
            builder.AddAttribute(1, "Timeout", 5000);
            builder.AddAttribute(2, "ShowCloseButton", true);
            builder.AddComponentReferenceCapture(3, value => toast = (SfToast)value);
            builder.CloseComponent();
        }

        private void Show(Toast_Level level, string message)
        {
            // InvokeAsync runs the call on the component's dispatcher, because Shown may be raised
            // from outside rendering. The title is the level name, and the CSS class is that name
            // lower-cased, so a level named Warning would give e-toast-warning.
            _ = InvokeAsync(() => toast?.ShowAsync(new ToastModel
            {
                Title = level.ToString(),
                Content = message,
                CssClass = "e-toast-" + level.ToString().ToLowerInvariant()
            }));
        }

        public void Dispose()
        {
            ToastService.Shown -= Show;
        }
    }
}
