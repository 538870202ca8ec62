// Stand-in routes of help and support: a new ticket gets its reference (TKT-date/id, the form the ticket page's address takes)
// and the user who sends it, an entry posted for a ticket (assignment, comment, forward, close, priority change) goes into the
// ticket's own timeline, the user's and the agents' tickets are listed by the screen's filters, the agents are listed by
// level, role or user and found by their user, and a question, written for one of the modules, is kept as one row per language.
using System.Globalization;
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class SupportEndpoints
{
    // Timeline statuses: a ticket is opened (1), assigned to an agent (3), maybe forwarded to the next level (5), and at last closed (7).
    private const int Opened = 1;
    private const int Assigned = 3;
    private const int Forwarded = 5;
    private const int Closed = 7;
    private const string Tickets = "SupportTicket";
    private const string Agents = "CRMAgents";

    public static void MapSupport(this WebApplication app)
    {
        app.MapPost("api/SupportTicket", (JsonObject ticket, HttpContext context, Accounts accounts, JsonStore data) =>
            AddTicket(ticket, AuthEndpoints.SignedUser(context, accounts), data));
        // Timeline answers the whole ticket as it now stands, Timeline/V2 the entry alone.
        app.MapPost("api/SupportTicket/Timeline", (JsonObject entry, HttpContext context, Accounts accounts, JsonStore data) =>
            AuthEndpoints.Signed(context, accounts, user => AddTimeline(entry, user, data, wholeTicket: true)));
        app.MapPost("api/SupportTicket/Timeline/V2", (JsonObject entry, HttpContext context, Accounts accounts, JsonStore data) =>
            AuthEndpoints.Signed(context, accounts, user => AddTimeline(entry, user, data, wholeTicket: false)));
        // The customer's rating is kept in its list and on its ticket, which shows it from then on.
        app.MapPost("api/SupportTicket/AgentRating", (JsonObject rating, JsonStore data) =>
        {
            JsonObject stored = data.Add("SupportTicket/AgentRating", rating, raise: false);
            if (data.Find(Tickets, Text(stored, "SupportTicketId")) is JsonObject ticket)
            {
                Set(ticket, "AgentsRating", stored.DeepClone());
                data.Add(Tickets, ticket, raise: false);
            }
            return StoreEndpoint.Json(stored);
        });
        app.MapGet("api/SupportTickets/GetAllUserTicketsPaged/{filter:int}/{date}/{reference}", UserTickets);
        app.MapGet("api/SupportTickets/GetAgentTicketsPaged/{filter:int}/{date}/{reference}", UserTickets);
        app.MapGet("api/SupportTickets/GetAllSupportAgents/{filter:int}/{value:int}", (int filter, int value, HttpContext context, JsonStore data) =>
        {
            // 1: all agents; 2: of a level; 3: of a role; 4: the agent of a user.
            string? field = filter switch { 2 => "LevelId", 3 => "LevelRoleId", 4 => "UserId", _ => null };
            var agents = data.All(Agents).Where(a => field is null || Text(a, field) == value.ToString()).ToList();
            return Page(context, agents);
        });
        app.MapGet("api/CRMAgents/Exists/{userId:int}", (int userId, JsonStore data) =>
            StoreEndpoint.Json(JsonValue.Create(data.All(Agents).Any(a => Text(a, "UserId") == userId.ToString()))));
        // An agent is sent without an id: the one with its user is changed.
        app.MapPut("api/CRMAgents", (JsonObject agent, JsonStore data) =>
        {
            JsonObject? stored = data.All(Agents).FirstOrDefault(a => Text(a, "UserId") == Text(agent, "UserId"));
            if (stored is not null)
            {
                agent[JsonStore.IdName(stored)!] = stored[JsonStore.IdName(stored)!]!.DeepClone();
            }
            return StoreEndpoint.Json(data.Upsert(Agents, agent));
        });
        // Questions are written for the program's modules.
        app.MapGet("api/FAQs/Modules", (JsonStore data) => StoreEndpoint.Json(new JsonArray(data.All("Module").Cast<JsonNode>().ToArray())));
        // The question comes with its language rows (ForeignFAQs); the list holds one row per language, each with its question's id (FaqsId).
        app.MapMethods("api/FAQs", new[] { "POST", "PUT" }, (JsonObject faq, JsonStore data) =>
        {
            const string list = "FAQs";
            long id = long.TryParse(Text(faq, "Id"), out long given) && given > 0 ? given
                : data.All(list).Select(r => long.TryParse(Text(r, "FaqsId"), out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
            JsonObject? saved = null;
            foreach (JsonObject row in ((faq[JsonStore.FieldName(faq, "ForeignFAQs") ?? "foreignFAQs"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>())
            {
                var copy = (JsonObject)row.DeepClone();
                copy[JsonStore.FieldName(copy, "FaqsId") ?? "faqsId"] = id;
                JsonObject stored = data.Upsert(list, copy);
                saved ??= stored;
            }
            return StoreEndpoint.Json(saved ?? new JsonObject());
        });
    }

    private static IResult AddTicket(JsonObject ticket, StandInUser? user, JsonStore data)
    {
        // The ticket is the signed-in user's, which the ticket page reads to let its owner reply and close it.
        if (user is not null && Text(ticket, "Userid") is "" or "0")
        {
            Set(ticket, "Userid", user.Id);
            Set(ticket, "UserName", user.UserName);
            Set(ticket, "UserEmail", user.Email);
        }
        JsonObject stored = data.Add(Tickets, ticket);
        string id = JsonStore.IdText(stored[JsonStore.IdName(stored)!]);
        if (string.IsNullOrEmpty(Text(stored, "ReferenceId")))
        {
            stored[JsonStore.FieldName(stored, "ReferenceId") ?? "referenceId"] = $"TKT-{DateTime.Now:yyyyMMdd}/{id}";
            int number = 0;
            foreach (JsonObject line in (stored[JsonStore.FieldName(stored, "TimeLine") ?? "timeLine"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                line[JsonStore.FieldName(line, "SupportTicketId") ?? "supportTicketid"] = long.Parse(id);
                Set(line, "Id", ++number);
            }
            stored = data.Add(Tickets, stored, raise: false);
        }
        return StoreEndpoint.Json(stored);
    }

    /// <summary>
    /// Adds the entry to its ticket's timeline, with its next id and its status's names. An assignment with no agent (assign
    /// yourself) takes the signed-in user, and the ticket takes the agent; a comment (a reply, or the note of a forward or a
    /// close) is kept among the ticket's comments too; a forward escalates the ticket; a priority change sets its priority.
    /// </summary>
    private static IResult AddTimeline(JsonObject entry, StandInUser user, JsonStore data, bool wholeTicket)
    {
        string ticketId = Text(entry, "SupportTicketid");
        if (data.Find(Tickets, ticketId) is not JsonObject ticket)
        {
            return Results.NotFound($"No support ticket has id {ticketId}.");
        }
        JsonArray timeline = List(ticket, "TimeLine");
        long id = timeline.OfType<JsonObject>().Select(l => long.TryParse(Text(l, "Id"), out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
        string status = Text(entry, "TimelineStatusId");
        JsonObject? named = data.Find("SupportTicket/TimelineStatuses", status);
        Set(entry, "Id", id);
        Set(entry, "TimelineStatusName", Text(named, "TimeLineName"));
        Set(entry, "TimelineStatusForeignName", Text(named, "ForeignTimelineName"));
        entry[Name(entry, "Attachments")] ??= new JsonArray();
        if (entry[Name(entry, "AssignmentRecord")] is JsonObject assignment)
        {
            string agentUser = Text(assignment, "AgentId") is "" or "0" ? user.Id.ToString() : Text(assignment, "AgentId");
            JsonObject agent = data.All(Agents).FirstOrDefault(a => Text(a, "UserId") == agentUser)
                ?? new JsonObject { ["userId"] = int.Parse(agentUser), ["userName"] = Text(assignment, "AgentName"), ["userEmail"] = Text(assignment, "AgentEmail") };
            Set(agent, "SupportAgentRatings", new JsonArray());
            Set(assignment, "AgentId", int.Parse(agentUser));
            Set(assignment, "AgentName", Text(agent, "UserName"));
            Set(assignment, "AgentEmail", Text(agent, "UserEmail"));
            Set(assignment, "SupportTicketTimelineId", id);
            Set(ticket, "AgentId", int.Parse(agentUser));
            Set(ticket, "AgentInfo", agent);
        }
        if (entry[Name(entry, "CommentRecord")] is JsonObject comment)
        {
            Set(comment, "Id", id);
            Set(comment, "SupportTicketTimelineId", id);
            comment[Name(comment, "Attachments")] ??= new JsonArray();
            if (Text(comment, "CommentByAgent") == "true")
            {
                Set(comment, "AgentName", user.UserName);
            }
            List(ticket, "CommentsTimeLine").Add(entry.DeepClone());
        }
        if (entry[Name(entry, "PriorityRecord")] is JsonObject priority && data.Find("SupportTicket/Priorities", Text(priority, "NewPriorityId")) is JsonObject chosen)
        {
            Set(priority, "SupportTicketTimelineId", id);
            Set(ticket, "SupportpriorityId", chosen[Name(chosen, "Id")]!.DeepClone());
            Set(ticket, "SupportpriorityName", Text(chosen, "PriorityName"));
            Set(ticket, "SupportpriorityForeignName", Text(chosen, "ForeignPriorityName"));
        }
        if (status == Forwarded.ToString())
        {
            Set(ticket, "IsEsculated", true);
            Set(ticket, "EsculationLevel", 2);
        }
        timeline.Add(entry.DeepClone());
        JsonObject stored = data.Add(Tickets, ticket, raise: false);
        return StoreEndpoint.Json(wholeTicket ? stored : entry);
    }

    /// <summary>
    /// 1: all tickets; 2: unassigned; 3: assigned; 4: closed; 5: opened on the date; 6: opened since the date; 7: the one with the
    /// reference ("TKT" when none is typed).
    /// </summary>
    private static IResult UserTickets(int filter, string date, string reference, HttpContext context, JsonStore data)
    {
        bool dated = DateTime.TryParse(Uri.UnescapeDataString(date), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day);
        string wanted = Uri.UnescapeDataString(reference);
        var tickets = data.All(Tickets).Where(t => filter switch
        {
            2 => State(t) == 0,
            3 => State(t) == Assigned,
            4 => State(t) == Closed,
            5 => dated && OpenedOn(t)?.Date == day.Date,
            6 => dated && OpenedOn(t)?.Date >= day.Date,
            7 => string.Equals(Text(t, "ReferenceId"), wanted, StringComparison.OrdinalIgnoreCase),
            _ => true,
        }).ToList();
        return Page(context, tickets);
    }

    /// <summary>Closed when its last timeline entry closes it, else assigned once an agent took it, else 0 (unassigned).</summary>
    private static int State(JsonObject ticket)
    {
        var statuses = Timeline(ticket).Select(l => Text(l, "TimelineStatusId")).ToList();
        return statuses.LastOrDefault() == Closed.ToString() ? Closed : statuses.Contains(Assigned.ToString()) ? Assigned : 0;
    }

    private static DateTime? OpenedOn(JsonObject ticket)
    {
        JsonObject? opened = Timeline(ticket).FirstOrDefault(l => Text(l, "TimelineStatusId") == Opened.ToString());
        return DateTime.TryParse(Text(opened, "CreationDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime when) ? when : null;
    }

    private static IEnumerable<JsonObject> Timeline(JsonObject ticket) =>
        (ticket[JsonStore.FieldName(ticket, "TimeLine") ?? "timeLine"] as JsonArray ?? new JsonArray()).OfType<JsonObject>();

    /// <summary>The record's list of that name, put on it when it has none.</summary>
    private static JsonArray List(JsonObject record, string name) =>
        record[Name(record, name)] as JsonArray ?? (JsonArray)(record[Name(record, name)] = new JsonArray());

    private static void Set(JsonObject record, string name, JsonNode? value) => record[Name(record, name)] = value;

    /// <summary>The record's field of that name, or the name as the client writes it (camelCase).</summary>
    private static string Name(JsonObject record, string name) => JsonStore.FieldName(record, name) ?? char.ToLowerInvariant(name[0]) + name[1..];

    private static IResult Page(HttpContext context, List<JsonObject> records)
    {
        int Number(string name, int fallback) => int.TryParse(context.Request.Query[name], out int n) && n > 0 ? n : fallback;
        return StoreEndpoint.Json(StoreEndpoint.PageBody(records, Number("PageNumber", 1), Number("PageSize", 50)));
    }

    private static string Text(JsonObject? record, string name) =>
        record is not null && JsonStore.FieldName(record, name) is string field ? JsonStore.IdText(record[field]) : "";
}
