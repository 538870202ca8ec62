/*
 * Counts errors reported to HandleError within a short time window and sets Crash once a second
 * error arrives before that window ends; Recover navigates to the base URI and clears Crash. Each
 * new error cancels the pending delay, so the window restarts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public partial class ErrorLayout
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [CascadingParameter]
        public Error error { get; set; }

        [Inject]
        public NavigationManager navigationManager { get; set; }

        [Inject]
        public LanguageHelper languageHelper { get; set; }

        public ErrorBoundary errorBoundary { get; set; }
        /// <summary>
        /// Errors seen in the current 300 ms window; reset to zero only when a window passes with
        /// no further error.
        /// </summary>
        public int ErrorCount { get; set; } = 0;

        public CancellationTokenSource cancellationTokenSource { get; set; } = new CancellationTokenSource();

        public bool Crash { get; set; }

        public void Recover()
        {
            navigationManager.NavigateTo("", false, false);
            Crash = false;
        }

        public async Task HandleError(Exception exception)
        {
            try
            {
                // Cancelling the previous delay stops it from zeroing the count, so two errors 100
                // ms apart leave ErrorCount at 2 and set Crash.
                cancellationTokenSource.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
                ErrorCount+=1;
                if (ErrorCount >= 2)
                {
                    Crash = true;
                }
                await Task.Delay(300, cancellationTokenSource.Token);
                ErrorCount = 0;
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
