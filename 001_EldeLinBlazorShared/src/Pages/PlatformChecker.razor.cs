/*
 * Shows an authorized-only diagnostic page that reports whether the component runs in the browser
 * on WebAssembly or on the server. OnInitialized stores the result of OperatingSystem.IsBrowser
 * once, and the render then picks one of two fixed headings. It also embeds a
 * JsPrintManagerConnectionHelper component with no parameters.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Authorize marks the page as requiring an authorized user before it renders.
    /// </summary>
    [Route("/check-runtime")]
    [Authorize]
    public class PlatformChecker : ComponentBase
    {
        private bool isWebAssembly;

        protected override void OnInitialized()
        {
            // Determine the platform based on the runtime type
            isWebAssembly = OperatingSystem.IsBrowser();
        }

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "center-div");
            builder.AddAttribute(2, "b-y9bxl82v9q");
            builder.AddMarkupContent(3, "<h1 b-y9bxl82v9q>Check Runtime Environment</h1>");
            // The two branches use separate sequence numbers, so the diff treats the headings as
            // different content.
            if (isWebAssembly)
            {
                builder.AddMarkupContent(4, "<h3 b-y9bxl82v9q>Running in WebAssembly (Client-Side)</h3>");
            }
            else
            {
                builder.AddMarkupContent(5, "<h3 b-y9bxl82v9q>Running on the Server (Server-Side)</h3>");
            }
            builder.OpenComponent<JsPrintManagerConnectionHelper>(6);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
