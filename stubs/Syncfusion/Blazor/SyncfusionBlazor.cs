// Stand-in for the Syncfusion package (Syncfusion.Blazor): service registration.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Syncfusion.Blazor
{
    /// <summary>Options the application may set when it registers the components.</summary>
    public class GlobalOptions
    {
        public bool EnableRtl { get; set; }
    }

    /// <summary>Shared state of the components: the options and the right-to-left switch.</summary>
    public class SyncfusionBlazorService
    {
        public GlobalOptions Options { get; } = new GlobalOptions();

        public bool IsRtl => Options.EnableRtl;

        public void EnableRtl(bool enable = true)
        {
            Options.EnableRtl = enable;
        }
    }

    public static class SyncfusionBlazor
    {
        public static IServiceCollection AddSyncfusionBlazor(this IServiceCollection services, Action<GlobalOptions> configure = null)
        {
            var service = new SyncfusionBlazorService();
            configure?.Invoke(service.Options);
            services.TryAddSingleton(service);
            return services;
        }
    }
}
