/*
 * Renders an empty clock panel with a time span and a date heading. After the first render it
 * passes their element ids to the JavaScript function updateClock, which fills them. Disposal asks
 * JavaScript to run clearInterval.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public class DashboardClock : ComponentBase, IDisposable
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }
        private bool disposed = false;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"clock\"><div class=\"time\"><span id=\"userTime\"></span></div>\n\n      <h3 class=\"date\" id=\"dateElement\"></h3></div>\n\n\n");
                __builder.AddMarkupContent(1, "<style>\n .clock {\n  display: flex;\n  flex-direction: column;\n  justify-content: center;\n  align-items: center;\n  padding: 1.2rem;\n  background: #ffffff22;\n  border-radius: 1.4rem;\n  box-shadow: 0 0 1.2rem rgba(0, 0, 0, 0.1);\n  color: black;\n  cursor: default;\n}\n\n.time {\n  font-size: 5rem;\n  font-weight: bold;\n  cursor: default;\n}\n\n.date{\n    cursor: default;\n}\n    </style>");
            }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // This runs only after the first render, when the span and heading already exist
                // in the DOM. The two ids passed here must match the ids in the markup above.
                await JSRuntime.InvokeVoidAsync("updateClock", "userTime", "dateElement");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose pattern. The disposed flag turns repeated calls into no-ops, and the
        /// JavaScript call runs only on the explicit Dispose path, never from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    JSRuntime.InvokeVoidAsync("clearInterval");

                }

                disposed = true;
            }
        }

        ~DashboardClock()
        {
            Dispose(false);
        }

   
    }
}
