/*
 * Tracks a menu dropdown's open state and hover styling. Toggle switches between the collapse
 * class with no icon rotation and an expanded state with a 90-degree rotation. Mouse-over sets a
 * delayed transition style, and mouse-out clears it after 500 ms unless another mouse-over cancels
 * the wait first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public partial class MainMenuDropDown
    {
        public string Style { get; set; }

        [Parameter]
        public RenderFragment DropDownName { get; set; }
        [Parameter]
        public RenderFragment Links { get; set; }
        public string IsCollapsed = "collapse";
        public bool IsOver { get; set; }
        public string Rotate = "";
        public CancellationTokenSource cancellationTokenSource { get; set; } = new CancellationTokenSource();

        public void Toggle()
        {
            if (IsCollapsed == "collapse")
            {
                IsCollapsed = "";
                Rotate = "fa-rotate-90";
            }
            else
            {
                IsCollapsed = "collapse";
                Rotate = "";
            }
            Console.WriteLine(IsCollapsed);
        }

        public void HandleMouseOver()
        {
            IsOver = true;
            Style = "transition: 0s ease-in 500ms";
            // Cancels any pending mouse-out wait so a quick re-entry keeps the style; the fresh
            // source serves the next mouse-out.
            cancellationTokenSource.Cancel();
            cancellationTokenSource = new CancellationTokenSource();
        }

        public async Task HandleMouseOut()
        {
            try
            {
                await Task.Delay(500, cancellationTokenSource.Token);
                Style = string.Empty;
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
