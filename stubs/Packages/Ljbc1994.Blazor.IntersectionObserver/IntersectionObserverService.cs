// Stand-in for Ljbc1994.Blazor.IntersectionObserver: the service that watches elements through the browser's IntersectionObserver.
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.JSInterop;

namespace Ljbc1994.Blazor.IntersectionObserver
{
    /// <summary>
    /// Watches elements with the browser's IntersectionObserver (packageStandIns.observe in the
    /// stand-ins' script) and calls back on each change of visibility.
    /// </summary>
    public class IntersectionObserverService
    {
        private readonly IJSRuntime jsRuntime;

        public IntersectionObserverService(IJSRuntime jsRuntime)
        {
            this.jsRuntime = jsRuntime;
        }

        /// <summary>Starts watching the element; disposing the result stops it.</summary>
        public async Task<IAsyncDisposable> Observe(ElementReference element, Func<bool, Task> onChange)
        {
            var observation = new Observation(jsRuntime, onChange);
            await jsRuntime.InvokeVoidAsync("packageStandIns.observe", observation.Id, element, observation.Reference);
            return observation;
        }

        private sealed class Observation : IAsyncDisposable
        {
            private readonly IJSRuntime jsRuntime;
            private readonly Func<bool, Task> onChange;

            public Observation(IJSRuntime jsRuntime, Func<bool, Task> onChange)
            {
                this.jsRuntime = jsRuntime;
                this.onChange = onChange;
                Reference = DotNetObjectReference.Create(this);
            }

            public string Id { get; } = Guid.NewGuid().ToString("N");

            public DotNetObjectReference<Observation> Reference { get; }

            [JSInvokable]
            public Task OnIntersectionChanged(bool isIntersecting) => onChange(isIntersecting);

            public async ValueTask DisposeAsync()
            {
                try
                {
                    await jsRuntime.InvokeVoidAsync("packageStandIns.unobserve", Id);
                }
                catch (JSDisconnectedException)
                {
                    // The page is gone, and its observer with it.
                }
                Reference.Dispose();
            }
        }
    }

    public static class IntersectionObserverServiceCollectionExtensions
    {
        public static IServiceCollection AddIntersectionObserver(this IServiceCollection services)
        {
            services.TryAddScoped<IntersectionObserverService>();
            return services;
        }
    }
}
