// Stand-in SignalR hubs: /Notifications sends the stored notifications ("notification" resource) to the signed-in user and flags them read; /CRMAgentHub keeps the support agents' sessions.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

namespace EldeLin.Api;

public class NotificationsHub : Hub
{
    private readonly JsonStore store;
    private readonly Accounts accounts;

    public NotificationsHub(JsonStore store, Accounts accounts)
    {
        this.store = store;
        this.accounts = accounts;
    }

    public override async Task OnConnectedAsync()
    {
        string? token = Context.GetHttpContext()?.Request.Query["Token"];
        if (accounts.Read(token) is not StandInUser user)
        {
            Context.Abort();
            return;
        }
        await Groups.AddToGroupAsync(Context.ConnectionId, Group(user.Id));
        await Clients.Caller.SendAsync("newnotis", Fresh(user.Id));
        await base.OnConnectedAsync();
    }

    /// <summary>Marks the user's new notifications as seen.</summary>
    public Task FlagNewNotifications()
    {
        if (accounts.Read(Context.GetHttpContext()?.Request.Query["Token"]) is StandInUser user)
        {
            foreach (JsonObject notification in Fresh(user.Id))
            {
                notification[JsonStore.FieldName(notification, "IsNew") ?? "isNew"] = false;
                store.Upsert("notification", notification);
            }
        }
        return Task.CompletedTask;
    }

    public static string Group(int userId) => $"user-{userId}";

    /// <summary>Notifications for the user (or for everyone, when they name no user) not yet seen nor hidden.</summary>
    private List<JsonObject> Fresh(int userId)
    {
        return store.All("notification")
            .Where(n => JsonStore.FieldName(n, "UserId") is not string f || n[f] is null || JsonStore.Matches(n[f], userId.ToString()))
            .Where(n => JsonStore.FieldName(n, "IsNew") is not string f || JsonStore.Matches(n[f], "true"))
            .Where(n => JsonStore.FieldName(n, "IsHidden") is not string f || !JsonStore.Matches(n[f], "true"))
            .ToList();
    }
}

/// <summary>
/// Stand-in SignalR hub at /CRMAgentHub: each open connection of a signed-in support agent is a
/// session in the "CRMAgents/Sessions" list (what api/CRMAgents/Sessions reads); the agents are
/// sent "NewSession" (true when one opens, false when one closes) so they reload that list.
/// </summary>
public class CRMAgentHub : Hub
{
    public const string Sessions = "CRMAgents/Sessions";

    private readonly JsonStore store;
    private readonly Accounts accounts;

    public CRMAgentHub(JsonStore store, Accounts accounts)
    {
        this.store = store;
        this.accounts = accounts;
    }

    public override async Task OnConnectedAsync()
    {
        if (accounts.Read(Context.GetHttpContext()?.Request.Query["Token"]) is not StandInUser user)
        {
            Context.Abort();
            return;
        }
        store.Add(Sessions, new JsonObject { ["userId"] = user.Id, ["userName"] = user.UserName, ["connectionId"] = Context.ConnectionId });
        await Clients.Others.SendAsync("NewSession", true);
        await base.OnConnectedAsync();
    }

    public override async Task OnDisconnectedAsync(Exception? exception)
    {
        var mine = JsonStore.Filter(store.All(Sessions), new[] { KeyValuePair.Create("connectionId", Context.ConnectionId) }).ToList();
        foreach (JsonObject session in mine)
        {
            store.Delete(Sessions, JsonStore.IdText(session[JsonStore.IdName(session)!]));
        }
        if (mine.Count > 0)
        {
            await Clients.Others.SendAsync("NewSession", false);
        }
        await base.OnDisconnectedAsync(exception);
    }
}
