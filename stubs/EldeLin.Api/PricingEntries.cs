// Stand-in for the product's server: the pricing entries (api/PricingEntry), saved as a master record { header, uploadedAttachment } and read as their header with its price group, their status changes with an audit row each, and the next numbers of a document table.
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class PricingEntries
{
    private const string List = "PricingEntry";
    private const string Audits = "PricingEntry/Audits";

    public static void MapPricingEntries(this WebApplication app)
    {
        // The next serial number of a table's documents, and the reference shown for it: the
        // table's initials and the number (PricingEntry's fourth entry is PE-4).
        app.MapPost("api/Transactions/GetInvoiceNumber", (JsonStore store, string tableName, string? serialColumnName) =>
        {
            long last = store.All(tableName)
                .Select(r => long.TryParse(JsonStore.IdText(r[JsonStore.FieldName(r, serialColumnName ?? "SerialNumber") ?? "serialNumber"]), out long n) ? n : 0)
                .DefaultIfEmpty(0).Max();
            string initials = string.Concat(tableName.Where(char.IsUpper));
            return StoreEndpoint.Json(new JsonObject { ["serialNumber"] = last + 1, ["referenceNumber"] = $"{initials}-{last + 1}" });
        });
        app.MapPost("api/PricingEntry", (HttpContext context, JsonStore store, Accounts accounts, JsonObject record) =>
        {
            JsonObject header = Save(store, record, null);
            Audit(store, context, accounts, header, "Created");
            return StoreEndpoint.Json(new JsonObject { ["header"] = Joined(store, header), ["uploadedAttachment"] = null });
        });
        app.MapPut("api/PricingEntry/{id:long}", (HttpContext context, JsonStore store, Accounts accounts, long id, JsonObject record) =>
        {
            if (store.Find(List, id.ToString()) is null)
            {
                return Results.NotFound($"No pricing entry has id {id}.");
            }
            Audit(store, context, accounts, Save(store, record, id), "Updated");
            return StoreEndpoint.Json(JsonValue.Create(id));
        });
        app.MapPut("api/PricingEntry/{action:regex(^(Approve|UnApprove)$)}/{id:long}", (HttpContext context, JsonStore store, Accounts accounts, string action, long id) =>
            SetStatus(context, store, accounts, id, action == "Approve" ? 2 : 1, action == "Approve" ? "Approved" : "UnApproved"));
        // A deleted entry keeps its record with status 21.
        app.MapDelete("api/PricingEntry/{id:long}", (HttpContext context, JsonStore store, Accounts accounts, long id) =>
            SetStatus(context, store, accounts, id, 21, "Deleted"));
        app.MapGet("api/PricingEntry/Header/{id:long}", (JsonStore store, long id, bool? isPrint) =>
        {
            JsonObject? header = store.Find(List, id.ToString());
            if (header is null)
            {
                return Results.NotFound($"No pricing entry has id {id}.");
            }
            return isPrint == true
                ? StoreEndpoint.Json(JsonValue.Create(Convert.ToBase64String(SimplePdf.Of($"Pricing entry {Text(header, "referenceNumber")}", Lines(header)))))
                : StoreEndpoint.Json(Joined(store, header));
        });
        app.MapGet("api/PricingEntry/Header", (JsonStore store, string referenceNumber) =>
        {
            JsonObject? header = JsonStore.Filter(store.All(List), new[] { KeyValuePair.Create("ReferenceNumber", referenceNumber) }).FirstOrDefault();
            return StoreEndpoint.Json(header is null ? null : Joined(store, header));
        });
        app.MapGet("api/PricingEntry/getDocumentHeaderAudits", (JsonStore store, long stockHeaderId) =>
            StoreEndpoint.Json(new JsonArray(JsonStore.Filter(store.All(Audits), new[] { KeyValuePair.Create("StockHeaderId", stockHeaderId.ToString()) })
                .Cast<JsonNode>().ToArray())));
        // The products searched for that have no price in any price group yet.
        app.MapGet("api/PricingEntry/GetUnpricedProducts", (JsonStore store) =>
            StoreEndpoint.Json(new JsonArray(store.All("Helper/SearchProduct")
                .Where(p => !((p["productUnits"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>().Any(u => (u["retails"] as JsonArray)?.Count > 0))
                .Cast<JsonNode>().ToArray())));
        app.MapGet("api/Location/GetByIds", (JsonStore store, string? locationIds) =>
        {
            var ids = (locationIds ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();
            return StoreEndpoint.Json(new JsonArray(store.All("Location").Where(l => ids.Contains(JsonStore.IdText(l["id"]))).Cast<JsonNode>().ToArray()));
        });
    }

    /// <summary>Stores the master record's header with the number of its lines; a new one keeps its status (a draft, 1).</summary>
    private static JsonObject Save(JsonStore store, JsonObject record, long? id)
    {
        var header = (JsonObject)(record["header"] ?? record["Header"] ?? new JsonObject()).DeepClone();
        header["id"] = id ?? 0;
        header["itemCounts"] = Lines(header).Count();
        header.Remove("priceGroup");
        return store.Upsert(List, header);
    }

    private static IResult SetStatus(HttpContext context, JsonStore store, Accounts accounts, long id, int status, string action)
    {
        JsonObject? header = store.Find(List, id.ToString());
        if (header is null)
        {
            return Results.NotFound($"No pricing entry has id {id}.");
        }
        header["documentStatusId"] = status;
        header = store.Upsert(List, header);
        Audit(store, context, accounts, header, action);
        return StoreEndpoint.Json(Joined(store, header));
    }

    /// <summary>One row of the entry's history: what was done, when and by whom.</summary>
    private static void Audit(JsonStore store, HttpContext context, Accounts accounts, JsonObject header, string action)
    {
        string token = context.Request.Headers.Authorization.ToString();
        StandInUser? user = accounts.Read(token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? token["Bearer ".Length..] : context.Request.Headers["token"].ToString());
        store.Add(Audits, new JsonObject
        {
            ["stockHeaderId"] = header["id"]?.DeepClone(),
            ["date"] = DateTime.Now,
            ["typeName"] = action,
            ["userName"] = user?.UserName ?? "",
            ["reason"] = "",
        }, raise: false);
    }

    /// <summary>The header with its price group and the ids of the locations that sell at the group's prices.</summary>
    private static JsonObject Joined(JsonStore store, JsonObject header)
    {
        var joined = (JsonObject)header.DeepClone();
        string groupId = Text(header, "priceGroupId");
        if (store.Find("PriceGroup", groupId) is JsonObject group)
        {
            group["locationIds"] = new JsonArray(store.All("Location").Where(l => Text(l, "priceGroupId") == groupId)
                .Select(l => l["id"]?.DeepClone()).ToArray());
            joined["priceGroup"] = group;
        }
        return joined;
    }

    private static IEnumerable<JsonObject> Lines(JsonObject header) =>
        (header[JsonStore.FieldName(header, "documentDetails") ?? "documentDetails"] as JsonArray ?? new JsonArray()).OfType<JsonObject>();

    private static string Text(JsonObject record, string name) =>
        JsonStore.FieldName(record, name) is string field ? JsonStore.IdText(record[field]) : "";
}
