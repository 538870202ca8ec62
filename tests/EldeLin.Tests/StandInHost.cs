using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using AngleSharp.Dom;
using Bunit;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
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
        context.Services.AddScoped(_ => new HttpClient(new Wire(Server.CreateHandler()), false) { BaseAddress = client.BaseAddress });
        // The program's host gives the components its configuration too (the barcode's print button injects it).
        context.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        // The typed clients the services register (AddHttpClient) reach the in-process stand-in too.
        context.Services.ConfigureAll<HttpClientFactoryOptions>(options =>
            options.HttpMessageHandlerBuilderActions.Add(builder => builder.PrimaryHandler = new Wire(Server.CreateHandler())));
        return context;
    }

    /// <summary>
    /// A context signed in as the stand-in's user: the token stored and sent, and the active company
    /// loaded as the layout loads it at sign-in. The services can be changed before that.
    /// </summary>
    public BunitContext SignedIn(Action<IServiceCollection> services = null)
    {
        var context = CreateContext();
        services?.Invoke(context.Services);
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

/// <summary>
/// Steps on a screen that wait for what they use: an element is used in the same turn of the renderer
/// as it is found, so a redraw in between can't take its handlers away, and the store is asked again
/// until a save that may end after the screen's last redraw is in.
/// </summary>
public static class Steps
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    /// <summary>
    /// Waits until the screen shows the element, then finds it again and acts on it in one turn of the
    /// renderer; returns once its handlers have run up to their first wait (a dialog may wait for an answer).
    /// </summary>
    public static void Act<T>(this IRenderedComponent<T> screen, Func<IElement> find, Action<IElement> act) where T : IComponent
    {
        screen.WaitForAssertion(() => Assert.NotNull(find()), Wait);
        screen.InvokeAsync(() => act(find())).Wait();
    }

    public static void Act<T>(this IRenderedComponent<T> screen, string selector, Action<IElement> act) where T : IComponent =>
        screen.Act(() => screen.Find(selector), act);

    /// <summary>As <see cref="Act{T}(IRenderedComponent{T}, Func{IElement}, Action{IElement})"/>, ending when the handlers have.</summary>
    public static Task ActAsync<T>(this IRenderedComponent<T> screen, Func<IElement> find, Func<IElement, Task> act) where T : IComponent
    {
        screen.WaitForAssertion(() => Assert.NotNull(find()), Wait);
        return screen.InvokeAsync(() => act(find())).WaitAsync(Wait);
    }

    /// <summary>
    /// Goes to the address and shows the page the app's router finds there (without its layout) under the sign-in state, as App does;
    /// the page's own navigations are routed the same way.
    /// </summary>
    public static IRenderedComponent<Error> Open(this BunitContext context, string address)
    {
        context.Services.GetRequiredService<NavigationManager>().NavigateTo(address);
        return context.Render<Error>(p => p.AddChildContent<Microsoft.AspNetCore.Components.Authorization.CascadingAuthenticationState>(auth => auth.AddChildContent<Router>(router => router
            .Add(r => r.AppAssembly, typeof(App).Assembly)
            .Add(r => r.Found, route => page =>
            {
                page.OpenComponent(0, route.PageType);
                foreach (var (name, value) in route.RouteValues)
                {
                    page.AddAttribute(1, name, value);
                }
                page.CloseComponent();
            })
            .Add(r => r.NotFound, page => page.AddContent(0, "Nothing at " + address)))));
    }

    /// <summary>Checks the assertion until it holds or the wait is over, as the store may take a save after the last redraw.</summary>
    public static void Eventually(Action assertion)
    {
        var until = DateTime.UtcNow + Wait;
        while (true)
        {
            try
            {
                assertion();
                return;
            }
            catch (Exception) when (DateTime.UtcNow < until)
            {
                Thread.Sleep(100);
            }
        }
    }
}

/// <summary>
/// Passes the app's requests on to the stand-in and keeps each one; a post (or the method named) under the route named to fail is answered with a server error.
/// As a browser's fetch, it never answers in the turn that sent the request (the in-process stand-in can, on a busy machine).
/// </summary>
public sealed class Wire(HttpMessageHandler standIn, string failing = null, string method = "POST") : DelegatingHandler(standIn)
{
    public List<HttpRequestMessage> Sent { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
    {
        lock (Sent)
        {
            Sent.Add(request);
        }
        await Task.Yield();
        return failing != null && request.Method.Method == method && request.RequestUri!.AbsolutePath.StartsWith("/" + failing)
            ? new HttpResponseMessage(HttpStatusCode.InternalServerError) : await base.SendAsync(request, token);
    }
}
