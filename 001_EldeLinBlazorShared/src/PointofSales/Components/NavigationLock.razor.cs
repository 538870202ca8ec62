/*
 * Renders nothing and switches a browser navigation prompt on or off through the JavaScript
 * functions enableNavigationPrompt and disableNavigationPrompt. Disposing the component turns the
 * prompt off.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public class NavigationLock: ComponentBase,IDisposable
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }

        [Inject]
        public IJSRuntime jsRuntime { get; set; }

        public bool IsDirty { get; set; }

        public async Task SetDirtyState(bool isDirty)
        {
            // Set before the JavaScript call, so IsDirty holds the requested state even if the
            // call throws.
            IsDirty = isDirty;
            if (isDirty)
            {
                await jsRuntime.InvokeVoidAsync("enableNavigationPrompt");
            }
            else
            {
                await jsRuntime.InvokeVoidAsync("disableNavigationPrompt");
            }
        }

        public void Dispose()
        {
            // Dispose is synchronous, so the returned task is not awaited.
            jsRuntime.InvokeVoidAsync("disableNavigationPrompt");
        }
    }
}
