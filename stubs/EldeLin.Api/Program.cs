// Stand-in for the product's own server: hosts the Blazor client and answers its api/ routes and hubs from an in-memory JSON store.
using System.Text.Json.Nodes;
using EldeLin.Api;
using Microsoft.AspNetCore.SignalR;

var builder = WebApplication.CreateBuilder(args);
// The client's files (index.html, _framework/) come from the static web assets manifest in
// every environment, not only in Development.
builder.WebHost.UseStaticWebAssets();

string seed = Path.Combine(builder.Environment.ContentRootPath, "seed");
builder.Services.AddSingleton(_ => JsonStore.Load(Directory.Exists(seed) ? seed : Path.Combine(AppContext.BaseDirectory, "seed")));
builder.Services.AddSingleton<Accounts>();
builder.Services.AddSignalR();
// A client served from another origin (ApplicationSettings.BaseAddress pointing here) may call
// the routes and read the token headers.
builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy
    .SetIsOriginAllowed(_ => true).AllowAnyHeader().AllowAnyMethod().AllowCredentials()
    .WithExposedHeaders("token", "refreshToken", "X-Pagination", "Content-Disposition")));

var app = builder.Build();

var store = app.Services.GetRequiredService<JsonStore>();
foreach (StandInUser user in app.Services.GetRequiredService<Accounts>().Users)
{
    store.Add("User", AuthEndpoints.UserRecord(user), raise: false);
}
var hub = app.Services.GetRequiredService<IHubContext<NotificationsHub>>();
var agents = app.Services.GetRequiredService<IHubContext<CRMAgentHub>>();
store.Changed += (resource, record) =>
{
    // A new support ticket is a new session for the agents to pick up.
    if (JsonStore.Key(resource).Equals("SupportTicket", StringComparison.OrdinalIgnoreCase))
    {
        _ = agents.Clients.All.SendAsync("NewSession", true);
    }
    // A notification goes to its user while it is new: not once it is seen (FlagNewNotifications) or hidden.
    bool Is(string name, string value) => JsonStore.FieldName(record, name) is string field && JsonStore.Matches(record[field], value);
    if (JsonStore.Key(resource).Equals("notification", StringComparison.OrdinalIgnoreCase) && !Is("IsHidden", "true") && !Is("IsNew", "false"))
    {
        string? userId = JsonStore.FieldName(record, "UserId") is string f ? JsonStore.IdText(record[f]) : null;
        var clients = string.IsNullOrEmpty(userId) || userId == "0" ? hub.Clients.All : hub.Clients.Group(NotificationsHub.Group(int.Parse(userId)));
        _ = clients.SendAsync("notify", record);
    }
};

app.UseCors();
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.UseRouting();

app.MapAuth();
app.MapAdministration();
app.MapShifts();
app.MapSupport();
app.MapInventory();
app.MapHub<NotificationsHub>("/Notifications");
app.MapHub<CRMAgentHub>("/CRMAgentHub");
// The client's log job posts the entries its logger queued; they go to this server's log and the "Logs" list.
app.MapPost("api/Logs", (JsonArray entries, JsonStore data, ILogger<Program> log) =>
{
    foreach (JsonObject entry in entries.OfType<JsonObject>())
    {
        string Text(string name) => JsonStore.FieldName(entry, name) is string f ? JsonStore.IdText(entry[f]) : "";
        LogLevel level = Enum.TryParse(Text("Level"), true, out LogLevel parsed) ? parsed : LogLevel.Information;
        log.Log(level, "Client {Time} {Category}: {Message} {Exception}", Text("Time"), Text("Category"), Text("Message"), Text("Exception"));
        data.Add("Logs", (JsonObject)entry.DeepClone(), raise: false);
    }
    return Results.Ok();
});
// A customer's details are taken when another stored customer has the same contact, or the same email where one is given.
app.MapGet("api/PosCustomer/CheckCustomerById/{contact}/{id}/{email?}", (string contact, string id, string? email, JsonStore data) =>
{
    string Text(JsonObject customer, string name) => JsonStore.FieldName(customer, name) is string f ? JsonStore.IdText(customer[f]) : "";
    return StoreEndpoint.Json(JsonValue.Create(data.All("PosCustomer").Any(c => Text(c, "Id") != id
        && (Text(c, "Contact") == contact || !string.IsNullOrEmpty(email) && Text(c, "Email").Equals(email, StringComparison.OrdinalIgnoreCase)))));
});
// A country is added to the store's settings (EComSettingsId) or to its courier (CourierId), a location to its country
// (EComCountryId), each with an id that no other country, or location, holds; an update or delete changes it where it is kept.
app.MapMethods("api/EComSettings/{action:regex(^(AddCountry|AddLocation|UpdateLocation|DeleteCountry|DeleteLocation)$)}/{id?}", new[] { "POST", "PUT" }, (string action, string? id, JsonObject sent, JsonStore data) =>
{
    string Text(JsonObject record, string name) => JsonStore.FieldName(record, name) is string f ? JsonStore.IdText(record[f]) : "";
    JsonArray Rows(JsonObject record, string name) => record[JsonStore.FieldName(record, name) ?? name] as JsonArray ?? (JsonArray)(record[JsonStore.FieldName(record, name) ?? name] = new JsonArray());
    bool country = action.EndsWith("Country");
    // The lists of countries (under a store's settings or a courier) or of locations (under a country), with the record that keeps them.
    var lists = new[] { ("EComSettings", "eCommerceCountries"), ("courier", "countries") }
        .SelectMany(l => data.All(l.Item1).Select(owner => (List: l.Item1, Owner: owner, Parent: owner, Rows: Rows(owner, l.Item2))))
        .SelectMany(l => country ? new[] { l } : l.Rows.OfType<JsonObject>().Select(c => (l.List, l.Owner, Parent: c, Rows: Rows(c, "eCommerceLocations"))))
        .ToList();
    bool add = action.StartsWith("Add");
    id ??= Text(sent, "Id");
    string parent = !country ? "EComCountryId" : Text(sent, "CourierId") is "" or "null" ? "EComSettingsId" : "CourierId";
    var (list, owner, _, rows) = add
        ? lists.FirstOrDefault(l => (!country || (parent == "CourierId") == (l.List == "courier")) && Text(l.Parent, "Id") == Text(sent, parent))
        : lists.FirstOrDefault(l => l.Rows.OfType<JsonObject>().Any(r => Text(r, "Id") == id));
    if (owner is null)
    {
        return Results.NotFound(add ? $"No record has {parent} {Text(sent, parent)}." : $"No {(country ? "country" : "delivery location")} has id {id}.");
    }
    JsonObject kept = add ? sent : rows.OfType<JsonObject>().First(r => Text(r, "Id") == id);
    if (add)
    {
        sent[JsonStore.FieldName(sent, "Id") ?? "id"] = lists.SelectMany(l => l.Rows.OfType<JsonObject>()).Select(r => long.TryParse(Text(r, "Id"), out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
        // A new country comes with an empty list of locations, as the screens list them.
        if (country)
        {
            Rows(sent, "eCommerceLocations");
        }
        rows.Add(sent);
    }
    else if (action.StartsWith("Update"))
    {
        foreach (var (name, value) in sent)
        {
            kept[JsonStore.FieldName(kept, name) ?? name] = value?.DeepClone();
        }
    }
    else
    {
        rows.Remove(kept);
    }
    data.Upsert(list, owner);
    return StoreEndpoint.Json(kept.DeepClone());
});
// The culture fallback the client navigates to when it cannot set the culture in the browser.
app.MapGet("Culture/SetCulture", (HttpContext context, string? culture, string? redirectUri) =>
{
    if (!string.IsNullOrEmpty(culture))
    {
        context.Response.Cookies.Append(".AspNetCore.Culture", $"c={culture}|uic={culture}", new CookieOptions { Path = "/", Expires = DateTimeOffset.UtcNow.AddYears(1) });
    }
    string target = string.IsNullOrEmpty(redirectUri) || !redirectUri.StartsWith('/') ? "/" : redirectUri;
    return Results.LocalRedirect(target);
});
// The FAQ screen sends a question with its language rows (ForeignFAQs) and lists and reads back one
// row per language, each carrying its question's id (EComFAQId).
app.MapMethods("api/EComFaqs/{action:regex(^(AddFAQ|EditFAQ)$)}", new[] { "PUT", "POST" }, (JsonObject faq, JsonStore data) =>
{
    const string list = "EComFaqs";
    string Field(JsonObject record, string name) => JsonStore.FieldName(record, name) ?? name;
    var rows = faq[Field(faq, "ForeignFAQs")] as JsonArray ?? new JsonArray();
    JsonNode? faqId = rows.OfType<JsonObject>().Select(r => r[Field(r, "EComFAQId")]).FirstOrDefault(v => JsonStore.IdText(v) is not ("" or "0" or "null"));
    long id = faqId is not null ? long.Parse(JsonStore.IdText(faqId))
        : data.All(list).Select(r => long.TryParse(JsonStore.IdText(r[Field(r, "EComFAQId")]), out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
    JsonObject? saved = null;
    foreach (JsonObject row in rows.OfType<JsonObject>().Select(r => (JsonObject)r.DeepClone()))
    {
        row[Field(row, "EComFAQId")] = id;
        JsonObject stored = data.Upsert(list, row);
        saved ??= stored;
    }
    return StoreEndpoint.Json(saved ?? new JsonObject());
});
app.MapAccounting();
app.MapPricingEntries();
app.Map("api/{**path}", (HttpContext context, JsonStore data, string path) => StoreEndpoint.Handle(context, data, path));
app.MapFallbackToFile("index.html");

app.Run();

/// <summary>Entry point type, named so tests can host the stand-in in-process.</summary>
public partial class Program;
