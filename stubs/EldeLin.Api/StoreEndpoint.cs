// Stand-in catch-all for api/{resource}/...: reads, searches, adds, updates and deletes records of the in-memory store, answering in the form the client reads for that route.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace EldeLin.Api;

public static class StoreEndpoint
{
    private static readonly string[] WriteVerbs = { "Add", "New", "Create", "Insert", "Save", "Update", "Edit", "Set", "Change", "Switch", "Post", "Activate", "Deactivate", "Disable", "Enable", "Approve", "Upload" };
    private static readonly string[] DeleteVerbs = { "Delete", "Remove" };
    private static readonly string[] ReadVerbs = { "Get", "Search", "Filter", "Find", "Load", "List", "All", "Report" };
    private static readonly HashSet<string> Paging = new(StringComparer.OrdinalIgnoreCase) { "PageNumber", "PageSize", "PagSize" };

    public static async Task<IResult> Handle(HttpContext context, JsonStore store, string path)
    {
        string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length == 0)
        {
            return Results.NotFound();
        }
        string resource = segments[0];
        bool read = HttpMethods.IsGet(context.Request.Method) || HttpMethods.IsHead(context.Request.Method);
        (string? kind, string?[] names) = Lookup(store, read ? "R " : "W ", segments);
        string action = segments.Skip(1).Where((s, i) => names[i + 1] is null).FirstOrDefault() ?? "";
        var query = context.Request.Query
            .Where(q => !q.Key.StartsWith('$'))
            .Select(q => new KeyValuePair<string, string>(q.Key, q.Value.ToString()))
            .ToList();
        // A value in the path is the record's id when it is named so (or unnamed and numeric);
        // a value with another name (companyId, Tag, ...) filters the records.
        string? id = null;
        for (int i = 1; i < segments.Length; i++)
        {
            string? name = names[i];
            bool list = kind is "list" or "paged";
            if (name is null)
            {
                continue;
            }
            if (name == "" ? IsId(segments[i]) && !list
                : name.Equals("id", StringComparison.OrdinalIgnoreCase) ? !list
                : name.Equals(JsonStore.Key(resource) + "Id", StringComparison.OrdinalIgnoreCase) || action == "" && !list)
            {
                id = segments[i];
            }
            else if (name != "" && !name.Equals("id", StringComparison.OrdinalIgnoreCase))
            {
                query.Add(new KeyValuePair<string, string>(name, segments[i]));
            }
        }
        id ??= query.FirstOrDefault(q => q.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).Value;

        if (read)
        {
            return Read(context, store, resource, action, id, kind, query);
        }

        JsonNode? body = await ReadBody(context);
        if (DataManagerQuery.IsRequestBody(body))
        {
            var records = JsonStore.Filter(store.All(resource), query).ToList();
            return Json(DataManagerQuery.RequestPage(records, (JsonObject)body!));
        }
        if (HttpMethods.IsDelete(context.Request.Method) || StartsWithAny(action, DeleteVerbs))
        {
            return Delete(store, resource, id, kind, body, query);
        }
        bool search = StartsWithAny(action, ReadVerbs) && !StartsWithAny(action, WriteVerbs)
            || (kind is "list" or "paged" && body is not JsonArray && !StartsWithAny(action, WriteVerbs) && HttpMethods.IsPost(context.Request.Method));
        if (search)
        {
            var filters = query.Concat(Scalars(body)).ToList();
            return Read(context, store, resource, action, null, kind ?? "list", filters);
        }
        return Write(store, resource, id, kind, body);
    }

    /// <summary>
    /// Finds the route in the answer-kind table: same number of segments, each either a "*" or the
    /// same word. Segments under "*" are values (ids, codes), named after the table's "kind|names".
    /// Without a table entry, numbers and guids are unnamed values. Words get a null name.
    /// </summary>
    private static (string? kind, string?[] names) Lookup(JsonStore store, string prefix, string[] segments)
    {
        string? best = null;
        int bestScore = -1;
        foreach (var (key, value) in store.RouteKinds)
        {
            if (!key.StartsWith(prefix, StringComparison.Ordinal))
            {
                continue;
            }
            string[] parts = key[prefix.Length..].Split('/');
            if (parts.Length != segments.Length)
            {
                continue;
            }
            int score = 0;
            bool fits = true;
            for (int i = 0; i < parts.Length && fits; i++)
            {
                if (parts[i] == "*")
                {
                    continue;
                }
                fits = parts[i].Equals(segments[i], StringComparison.OrdinalIgnoreCase);
                score++;
            }
            if (fits && score > bestScore)
            {
                best = key;
                bestScore = score;
            }
        }
        if (best is null)
        {
            return (null, segments.Select((s, i) => i > 0 && IsId(s) ? "" : null).ToArray());
        }
        string[] pattern = best[prefix.Length..].Split('/');
        string[] entry = store.RouteKinds[best].Split('|');
        var valueNames = new Queue<string>(entry.Length > 1 ? entry[1].Split(',') : Array.Empty<string>());
        return (entry[0], pattern.Select(p => p == "*" ? (valueNames.Count > 0 ? valueNames.Dequeue() : "") : null).ToArray());
    }

    private static IResult Read(HttpContext context, JsonStore store, string resource, string action, string? id, string? kind,
        List<KeyValuePair<string, string>> query)
    {
        var filters = query.Where(q => !Paging.Contains(q.Key) && !q.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).ToList();
        var records = JsonStore.Filter(store.All(resource), filters).ToList();
        var odata = context.Request.Query;

        if (DataManagerQuery.IsODataQuery(odata))
        {
            return Json(DataManagerQuery.ODataPage(records, odata));
        }
        if (kind is null)
        {
            kind = query.Any(q => Paging.Contains(q.Key)) ? "paged"
                : id is not null && (action == "" || Regex.IsMatch(action, "^(Get)?(By)?Id$|^Get$|^Details?$", RegexOptions.IgnoreCase)) ? "object"
                : "list";
        }
        // A printable document is answered as a Base64 PDF of the asked record (or records).
        bool print = query.Any(q => (q.Key.Equals("IsPrint", StringComparison.OrdinalIgnoreCase) || q.Key.Equals("PrintReport", StringComparison.OrdinalIgnoreCase))
            && q.Value.Equals("true", StringComparison.OrdinalIgnoreCase));
        switch (print ? "string" : kind)
        {
            case "paged":
                return Paged(context, records, query);
            case "list":
                return Json(new JsonArray(records.Cast<JsonNode>().ToArray()));
            case "object":
            case "dict":
                JsonObject? record = id is not null ? store.Find(resource, id) : records.FirstOrDefault();
                if (record is null && id is not null && IsId(id))
                {
                    return Results.NotFound($"No {resource} record has id {id}.");
                }
                record ??= new JsonObject();
                return Json(kind == "dict" ? AsTextDictionary(record) : record);
            case "bool":
                // True when some record matches the values asked about; with nothing to match on, false.
                var all = store.All(resource);
                bool asked = filters.Any(f => !string.IsNullOrWhiteSpace(f.Value) && all.Any(r => JsonStore.FieldName(r, f.Key) is not null));
                return Json(JsonValue.Create(asked && records.Count > 0));
            case "number":
                return Json(JsonValue.Create(action.Contains("Count", StringComparison.OrdinalIgnoreCase) || query.Any(q => q.Key.Equals("Count", StringComparison.OrdinalIgnoreCase)) ? records.Count : 0));
            case "string":
                if (!print && !Regex.IsMatch(action, "Pdf|Recipt|Receipt|Print", RegexOptions.IgnoreCase))
                {
                    return Json(JsonValue.Create(""));
                }
                var printed = id is not null && store.Find(resource, id) is JsonObject one ? new List<JsonObject> { one } : records;
                return Json(JsonValue.Create(Convert.ToBase64String(SimplePdf.Of(string.Join(" ", new[] { resource, action, id }.Where(t => !string.IsNullOrEmpty(t))), printed))));
            default:
                return Json(new JsonArray(records.Cast<JsonNode>().ToArray()));
        }
    }

    private static IResult Write(JsonStore store, string resource, string? id, string? kind, JsonNode? body)
    {
        var stored = new List<JsonObject>();
        if (body is JsonObject record)
        {
            // PUT api/Brands/7 { name } updates record 7.
            string idName = JsonStore.IdName(record) ?? "id";
            if (id is not null && JsonStore.IdText(record[idName]) is "" or "0" or "null")
            {
                record[idName] = long.TryParse(id, out long number) ? JsonValue.Create(number) : JsonValue.Create(id);
            }
            stored.Add(store.Upsert(resource, record));
        }
        else if (body is JsonArray array)
        {
            stored.AddRange(array.OfType<JsonObject>().Select(r => store.Upsert(resource, (JsonObject)r.DeepClone())));
        }
        JsonObject first = stored.FirstOrDefault() ?? (id is not null ? store.Find(resource, id) : null) ?? new JsonObject();
        return kind switch
        {
            "bool" => Json(JsonValue.Create(true)),
            "number" => Json(JsonValue.Create(JsonStore.IdName(first) is string n && long.TryParse(JsonStore.IdText(first[n]), out long v) ? v : 0)),
            "string" => Json(JsonValue.Create(JsonStore.IdName(first) is string s ? JsonStore.IdText(first[s]) : "")),
            "list" => Json(new JsonArray(stored.Cast<JsonNode>().ToArray())),
            "paged" => Json(PageBody(stored, 1, Math.Max(stored.Count, 1))),
            _ => body is JsonArray && kind is null ? Json(new JsonArray(stored.Cast<JsonNode>().ToArray())) : Json(first),
        };
    }

    private static IResult Delete(JsonStore store, string resource, string? id, string? kind, JsonNode? body, List<KeyValuePair<string, string>> query)
    {
        if (id is null && body is JsonObject sent && JsonStore.IdName(sent) is string idName)
        {
            id = JsonStore.IdText(sent[idName]);
        }
        var deleted = new List<JsonObject>();
        if (id is not null)
        {
            if (store.Delete(resource, id) is JsonObject one)
            {
                deleted.Add(one);
            }
        }
        else if (query.Count > 0)
        {
            foreach (var match in JsonStore.Filter(store.All(resource), query).ToList())
            {
                if (JsonStore.IdName(match) is string name && store.Delete(resource, JsonStore.IdText(match[name])) is JsonObject gone)
                {
                    deleted.Add(gone);
                }
            }
        }
        return kind switch
        {
            "bool" => Json(JsonValue.Create(deleted.Count > 0)),
            "number" => Json(JsonValue.Create(deleted.Count)),
            "string" => Json(JsonValue.Create(deleted.Count > 0 ? "Deleted" : "")),
            "list" => Json(new JsonArray(store.All(resource).Cast<JsonNode>().ToArray())),
            _ => Json(deleted.FirstOrDefault() ?? body?.DeepClone() ?? new JsonObject()),
        };
    }

    private static IResult Paged(HttpContext context, List<JsonObject> records, List<KeyValuePair<string, string>> query)
    {
        int page = Number(query, "PageNumber", 1);
        int size = Number(query, "PageSize", Number(query, "PagSize", 50));
        JsonObject body = PageBody(records, Math.Max(page, 1), Math.Max(size, 1));
        context.Response.Headers["X-Pagination"] = body["metaData"]!.ToJsonString();
        return Json(body);
    }

    /// <summary>A page of records: { list, metaData: { currentPage, totalPages, pageSize, totalCount, hasPrevious, hasNext } }.</summary>
    public static JsonObject PageBody(List<JsonObject> records, int page, int size)
    {
        int total = records.Count;
        int pages = (int)Math.Ceiling(total / (double)size);
        var list = records.Skip((page - 1) * size).Take(size).Cast<JsonNode>().ToArray();
        return new JsonObject
        {
            ["list"] = new JsonArray(list),
            ["metaData"] = new JsonObject
            {
                ["currentPage"] = page,
                ["totalPages"] = pages,
                ["pageSize"] = size,
                ["totalCount"] = total,
                ["hasPrevious"] = page > 1,
                ["hasNext"] = page < pages,
            },
        };
    }

    private static async Task<JsonNode?> ReadBody(HttpContext context)
    {
        var request = context.Request;
        if (request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            var record = new JsonObject();
            foreach (var field in form)
            {
                record[field.Key] = field.Value.ToString();
            }
            foreach (var file in form.Files)
            {
                record["FileName"] = file.FileName;
                record["ContentType"] = file.ContentType;
                record["Length"] = file.Length;
            }
            return record;
        }
        using var reader = new StreamReader(request.Body);
        string text = await reader.ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }
        try
        {
            return JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            return JsonValue.Create(text);
        }
    }

    /// <summary>The plain fields of a search body, as filters.</summary>
    private static IEnumerable<KeyValuePair<string, string>> Scalars(JsonNode? body)
    {
        if (body is not JsonObject record)
        {
            return Enumerable.Empty<KeyValuePair<string, string>>();
        }
        return record
            .Where(p => p.Value is JsonValue v && v.GetValueKind() is JsonValueKind.String or JsonValueKind.Number or JsonValueKind.True or JsonValueKind.False)
            .Where(p => !(p.Value is JsonValue v && v.GetValueKind() == JsonValueKind.Number && v.ToJsonString() == "0"))
            .Where(p => !(p.Value is JsonValue v && v.GetValueKind() == JsonValueKind.False))
            .Select(p => new KeyValuePair<string, string>(p.Key, JsonStore.IdText(p.Value)));
    }

    private static JsonObject AsTextDictionary(JsonObject record)
    {
        var result = new JsonObject();
        foreach (var (key, value) in record)
        {
            if (value is JsonValue v)
            {
                result[key] = JsonStore.IdText(v);
            }
        }
        return result;
    }

    private static bool StartsWithAny(string action, string[] verbs) => verbs.Any(v => action.StartsWith(v, StringComparison.OrdinalIgnoreCase));

    private static bool IsId(string segment) => long.TryParse(segment, out _) || Guid.TryParse(segment, out _);

    private static int Number(List<KeyValuePair<string, string>> query, string name, int fallback)
    {
        string value = query.FirstOrDefault(q => q.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : fallback;
    }

    public static IResult Json(JsonNode? node) => Results.Content(node?.ToJsonString() ?? "null", "application/json");
}
