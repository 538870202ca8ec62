using Bunit;
using EldeLin.Blazor.Shared;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;

namespace EldeLin.Tests;

/// <summary>
/// The API stand-in running in-process, and a bUnit context wired as the client's Program.cs wires
/// the app: Startup.RegisterServices, then the HttpClient the services inject, pointed at the stand-in.
/// </summary>
public class StandInHost : WebApplicationFactory<Program>
{
    public BunitContext CreateContext()
    {
        var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        HttpClient client = CreateClient();
        context.Services.RegisterServices(new ApplicationSettings { BaseAddress = client.BaseAddress.ToString() });
        context.Services.AddScoped(_ => CreateClient());
        // The typed clients the services register (AddHttpClient) reach the in-process stand-in too.
        context.Services.ConfigureAll<HttpClientFactoryOptions>(options =>
            options.HttpMessageHandlerBuilderActions.Add(builder => builder.PrimaryHandler = Server.CreateHandler()));
        return context;
    }
}
