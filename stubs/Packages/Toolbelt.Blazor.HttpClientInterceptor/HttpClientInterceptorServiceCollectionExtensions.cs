// Stand-in for Toolbelt.Blazor.HttpClientInterceptor: its service registration.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Toolbelt.Blazor.HttpClientInterceptor;

namespace Toolbelt.Blazor.Extensions.DependencyInjection
{
    public static class HttpClientInterceptorServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the interceptor and puts its handler in front of every HttpClient made by
        /// IHttpClientFactory (named, typed and default clients). An HttpClient built by hand gets
        /// the events when it is made with an HttpClientInterceptorHandler.
        /// </summary>
        public static IServiceCollection AddHttpClientInterceptor(this IServiceCollection services)
        {
            services.TryAddSingleton<HttpClientInterceptorHub>();
            services.TryAddScoped<HttpClientInterceptor.HttpClientInterceptor>();
            services.ConfigureHttpClientDefaults(builder =>
                builder.AddHttpMessageHandler(sp => new HttpClientInterceptorHandler(sp.GetRequiredService<HttpClientInterceptorHub>())));
            return services;
        }
    }
}
