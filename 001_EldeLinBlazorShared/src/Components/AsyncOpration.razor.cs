/*
 * Runs the AsyncOpertaion callback once, after the first render, so the parent's work starts only
 * after this component has rendered.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components
{
    public partial class AsyncOperation
    {
        [Parameter]
        public EventCallback AsyncOpertaion { get; set; }

        protected override void OnAfterRender(bool firstRender)
        {
            if(firstRender)
            {
                AsyncOpertaion.InvokeAsync();
            }
        }
    }
}
