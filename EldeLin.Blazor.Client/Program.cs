using System.Globalization;
using EldeLin.Blazor.Shared;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;

var builder = WebAssemblyHostBuilder.CreateDefault(args);

// BaseAddress is the API's address; left empty, the API is the server that serves this page.
var settings = builder.Configuration.GetSection("ApplicationSettings").Get<ApplicationSettings>() ?? new ApplicationSettings();
if (string.IsNullOrWhiteSpace(settings.BaseAddress))
{
    settings.BaseAddress = builder.HostEnvironment.BaseAddress;
}

builder.Services.RegisterServices(settings);
// The services inject a plain HttpClient; one per app, so the headers they set on it (token,
// CompanyId, LocationId, LangCode) reach every later request.
builder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(settings.BaseAddress) });

builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

var host = builder.Build();

// The culture chosen through cultureInfo.set, which reloads the page to apply it.
string? culture = await host.Services.GetRequiredService<IJSRuntime>().InvokeAsync<string?>("cultureInfo.get");
if (!string.IsNullOrEmpty(culture))
{
    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(culture);
    CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
}

await host.RunAsync();
