// Stand-in for Neodynamic.Blazor's service registration of JSPrintManager.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Neodynamic.Blazor
{
    public static class JSPrintManagerServiceCollectionExtensions
    {
        public static IServiceCollection AddJSPrintManager(this IServiceCollection services)
        {
            services.TryAddScoped<JSPrintManager.JSPrintManager>();
            return services;
        }
    }
}
