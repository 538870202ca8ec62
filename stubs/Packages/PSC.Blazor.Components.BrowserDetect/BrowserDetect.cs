// Stand-in for PSC.Blazor.Components.BrowserDetect's BrowserDetect component: reads the browser's user agent and binds what it tells.
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace PSC.Blazor.Components.BrowserDetect
{
    /// <summary>
    /// Renders nothing. After its first render it reads navigator.userAgent (packageStandIns.userAgent
    /// in the stand-ins' script) and hands the parsed result on through BrowserInfoChanged.
    /// </summary>
    public class BrowserDetect : ComponentBase
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Parameter]
        public BrowserInfo BrowserInfo { get; set; }

        [Parameter]
        public EventCallback<BrowserInfo> BrowserInfoChanged { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender)
            {
                return;
            }
            var userAgent = await JSRuntime.InvokeAsync<string>("packageStandIns.userAgent");
            BrowserInfo = BrowserInfo.Parse(userAgent);
            await BrowserInfoChanged.InvokeAsync(BrowserInfo);
        }
    }
}
