using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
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

    /// <summary>
    /// A context signed in as the stand-in's user: the token stored and sent, and the active company
    /// loaded as the layout loads it at sign-in.
    /// </summary>
    public BunitContext SignedIn()
    {
        var context = CreateContext();
        var reply = CreateClient().PostAsJsonAsync("api/Auth/Login", new { Email = "admin", Password = "Admin@123" }).Result;
        string token = (string)JsonNode.Parse(reply.Content.ReadAsStringAsync().Result)!["token"]!;
        context.JSInterop.Setup<string>("localStorage.getItem", "token").SetResult(JsonSerializer.Serialize(token));
        context.JSInterop.Setup<string>("localStorage.getItem", "CompanyId").SetResult(null);
        context.Services.GetRequiredService<HttpClient>().DefaultRequestHeaders.Add("token", token);
        context.JSInterop.Setup<ScreenExplantionComp.WindowDimension>("getWindowDimensions").SetResult(new ScreenExplantionComp.WindowDimension { Width = 1200, Height = 800 });
        Task.Run(() => context.Services.GetRequiredService<SharedAuthService>().GetActiveUserCompany()).Wait();
        return context;
    }
}
