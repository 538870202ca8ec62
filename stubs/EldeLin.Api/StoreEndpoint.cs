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
        bool read = HttpMethods.IsGet(context.Request.Method) || HttpMethods.IsHead(context.Request.Method);
        bool delete = HttpMethods.IsDelete(context.Request.Method);
        (string? kind, string?[] names, string? place) = Lookup(store, read ? "R " : delete ? "D " : "W ", segments);
        if (kind is null && place is null && delete)
        {
            (kind, names, place) = Lookup(store, "W ", segments);
        }
        // The records live in the route's list: the first segment, or the one the route table names
        // (api/Service/Types/3 in "Service/Types"). A read of a list that nothing has filled yet
        // reads the resource's own records, the list's word still naming no action
        // (api/ProductOperations/Requests/{RequestId} reads record RequestId).
        string resource = place ?? segments[0];
        if (read && place is not null && !store.Has(place))
        {
            resource = segments[0];
        }
        var listWords = (place ?? resource).Split('/').Skip(1).ToHashSet(StringComparer.OrdinalIgnoreCase);
        string action = segments.Skip(1).Where((s, i) => names[i + 1] is null && !listWords.Remove(s)).FirstOrDefault() ?? "";
        var query = context.Request.Query
            .Where(q => !q.Key.StartsWith('$'))
            .Select(q => new KeyValuePair<string, string>(q.Key, q.Value.ToString()))
            .ToList();
        // A value in the path is the record's id when it is named so (or unnamed and numeric);
        // a value with another name (companyId, Tag, ...) filters the records.
        // In a list under a resource, a value named for that list's records is their id
        // (api/Product/Units/{UnitId}); others filter (api/Supplier/{PartnerId}/Currencies).
        string? id = null;
        var pathValues = new List<KeyValuePair<string, string>>();
        string[] listPath = resource.Split('/');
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
                : name.Equals(JsonStore.Key(listPath[0]) + "Id", StringComparison.OrdinalIgnoreCase) && (listPath.Length == 1 || !list)
                    || !list && (listPath.Length == 1 ? action == ""
                        : name.EndsWith("Id", StringComparison.Ordinal) && name.Length > 2 && JsonStore.Key(listPath[^1]).EndsWith(name[..^2], StringComparison.OrdinalIgnoreCase)))
            {
                id = segments[i];
            }
            else if (name != "" && !name.Equals("id", StringComparison.OrdinalIgnoreCase))
            {
                query.Add(new KeyValuePair<string, string>(name, segments[i]));
                pathValues.Add(query[^1]);
            }
        }
        id ??= query.FirstOrDefault(q => q.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).Value;

        // A dashboard's counts and panels are computed from the stored records (seed/_figures.json).
        if (read && Figures.Answer(store, segments, query) is object figures)
        {
            return figures is JsonObject counts ? Json(counts) : Read(context, store, resource, action, id, kind, query, rows: (List<JsonObject>)figures);
        }
        if (read)
        {
            return Read(context, store, resource, action, id, kind, query, segments.Contains("details", StringComparer.OrdinalIgnoreCase));
        }

        JsonNode? body = await ReadBody(context);
        if (kind == "confirm")
        {
            // A change the server may ask to confirm (PUT api/PurchaseOrder/ChangeDocumentSupplier?newSupplierId=3):
            // accepted at once, answering the record sent with the new values set on it.
            var changed = body as JsonObject ?? new JsonObject();
            foreach (var (name, value) in query)
            {
                if (name.Length > 3 && name.StartsWith("new", StringComparison.OrdinalIgnoreCase) && JsonStore.FieldName(changed, name[3..]) is string field)
                {
                    changed[field] = Scalar(value);
                }
            }
            return Json(new JsonObject { ["confirmationLevel"] = 0, ["objectToUpdate"] = changed.DeepClone(), ["confirmationMessage"] = null });
        }
        if (DataManagerQuery.IsRequestBody(body))
        {
            var records = JsonStore.Filter(store.All(resource), query).ToList();
            return Json(DataManagerQuery.RequestPage(records, (JsonObject)body!));
        }
        if (delete || StartsWithAny(action, DeleteVerbs))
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
        if (body is null)
        {
            // A write that carries its values in the route (PUT api/Product/7/ActiveState?IsDisabled=true,
            // POST api/Supplier/3/Currencies/2) sets them on the record with that id (or the one record
            // the route's values name), or, in a list under a resource, on a new record.
            var values = query.Where(q => !q.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).ToList();
            var all = store.All(resource);
            var named = pathValues.Count > 0 && pathValues.Any(v => all.Any(r => JsonStore.FieldName(r, v.Key) is not null))
                ? JsonStore.Filter(all, pathValues).Take(2).ToList() : new List<JsonObject>();
            JsonObject? target = id is not null ? store.Find(resource, id)
                : !resource.Contains('/') ? (named.Count == 1 ? named[0] : null)
                : new JsonObject();
            if (values.Count > 0 && target is not null)
            {
                foreach (var (name, value) in values)
                {
                    target[JsonStore.FieldName(target, name) ?? name] = Scalar(value);
                }
                body = target;
            }
        }
        return Write(store, resource, id, kind, body);
    }

    /// <summary>
    /// Finds the route in the route table: same number of segments, each either a "*" or the
    /// same word. Segments under "*" are values (ids, codes), named after the table's
    /// "kind|names|list". Without a table entry, numbers and guids are unnamed values. Words get a
    /// null name.
    /// </summary>
    private static (string? kind, string?[] names, string? place) Lookup(JsonStore store, string prefix, string[] segments)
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
            return (null, segments.Select((s, i) => i > 0 && IsId(s) ? "" : null).ToArray(), null);
        }
        string[] pattern = best[prefix.Length..].Split('/');
        string[] entry = store.RouteKinds[best].Split('|');
        var valueNames = new Queue<string>(entry.Length > 1 && entry[1] != "" ? entry[1].Split(',') : Array.Empty<string>());
        string? kind = entry[0] == "" ? null : entry[0];
        string? place = entry.Length > 2 && entry[2] != "" ? entry[2] : null;
        return (kind, pattern.Select(p => p == "*" ? (valueNames.Count > 0 ? valueNames.Dequeue() : "") : null).ToArray(), place);
    }

    private static IResult Read(HttpContext context, JsonStore store, string resource, string action, string? id, string? kind,
        List<KeyValuePair<string, string>> query, bool details = false, List<JsonObject>? rows = null)
    {
        var filters = query.Where(q => !Paging.Contains(q.Key) && !q.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).ToList();
        var records = JsonStore.Filter(rows ?? store.All(resource), filters).ToList();
        // The lines of one document (api/grn/v2/details/{id}): the list its record holds under a ...Details field.
        if (details && id is not null && store.Find(resource, id) is JsonObject document
            && document.FirstOrDefault(p => p.Key.EndsWith("Details", StringComparison.OrdinalIgnoreCase) && p.Value is JsonArray).Value is JsonArray lines)
        {
            records = lines.OfType<JsonObject>().Select(l => (JsonObject)l.DeepClone()).ToList();
        }
        var odata = context.Request.Query;

        if (DataManagerQuery.IsODataQuery(odata))
        {
            return Json(DataManagerQuery.ODataPage(records, odata));
        }
        if (kind is null)
        {
            kind = query.Any(q => Paging.Contains(q.Key)) ? "paged"
                : id is not null && (action == "" || Regex.IsMatch(action, "^(Get)?(By)?Id$|^Get$|^Details?$", RegexOptions.IgnoreCase)) ? "object"
                // A list screen's sums (its data route + "/Totals") are one record.
                : action.Equals("Totals", StringComparison.OrdinalIgnoreCase) ? "object"
                : "list";
        }
        // A printable document is answered as a Base64 PDF of the asked record (or records).
        bool print = query.Any(q => (q.Key.Equals("IsPrint", StringComparison.OrdinalIgnoreCase) || q.Key.Equals("PrintReport", StringComparison.OrdinalIgnoreCase) || q.Key.Equals("Print", StringComparison.OrdinalIgnoreCase))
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
                    // No record has that id: no content, which the client reads as null.
                    return Results.NoContent();
                }
                if (record is null && kind == "object" && filters.Any(f => !string.IsNullOrWhiteSpace(f.Value) && store.All(resource).Any(r => JsonStore.FilterField(r, f.Key) is not null)))
                {
                    // A lookup by values (api/Machines/GetMachineByName/{Name}) that finds no record answers null.
                    return Json(null);
                }
                record ??= new JsonObject();
                return Json(kind == "dict" ? AsTextDictionary(record) : record);
            case "bool":
                // True when some record matches the values asked about; with nothing to match on, false.
                var all = store.All(resource);
                bool asked = filters.Any(f => !string.IsNullOrWhiteSpace(f.Value) && all.Any(r => JsonStore.FieldName(r, f.Key) is not null));
                return Json(JsonValue.Create(asked && records.Count > 0));
            case "number":
                // A count counts the records; a value of one record (api/Product/MasterId/7) is its field of that name.
                if (action.Contains("Count", StringComparison.OrdinalIgnoreCase) || query.Any(q => q.Key.Equals("Count", StringComparison.OrdinalIgnoreCase)))
                {
                    return Json(JsonValue.Create(records.Count));
                }
                JsonObject? owner = id is not null ? store.Find(resource, id) : null;
                string? field = owner?.Select(p => p.Key).FirstOrDefault(k => action != "" && k.EndsWith(action, StringComparison.OrdinalIgnoreCase));
                return Json(field is not null && owner![field] is JsonValue number && number.GetValueKind() == JsonValueKind.Number ? number.DeepClone() : JsonValue.Create(0));
            case "count":
                // ListCount: how many records there are, and their ids.
                return Json(new JsonObject
                {
                    ["count"] = records.Count,
                    ["ints"] = new JsonArray(records.Select(r => JsonStore.IdName(r) is string n && long.TryParse(JsonStore.IdText(r[n]), out long v) ? JsonValue.Create(v) : null)
                        .Where(v => v is not null).Cast<JsonNode>().ToArray()),
                });
            case "iddict":
            case "idmap":
                // Keyed by id: each record's name (Dictionary<byte, string>) or the record itself.
                var byId = new JsonObject();
                foreach (JsonObject r in records.Where(r => JsonStore.IdName(r) is not null))
                {
                    string key = JsonStore.IdText(r[JsonStore.IdName(r)!]);
                    string? nameField = r.Select(p => p.Key).FirstOrDefault(k => k.EndsWith("Name", StringComparison.OrdinalIgnoreCase) && r[k] is JsonValue v && v.GetValueKind() == JsonValueKind.String)
                        ?? r.Select(p => p.Key).FirstOrDefault(k => r[k] is JsonValue v && v.GetValueKind() == JsonValueKind.String);
                    byId[key] = kind == "idmap" ? r.DeepClone() : JsonValue.Create(nameField is null ? key : JsonStore.IdText(r[nameField]));
                }
                return Json(byId);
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
            // A document or master record, once it has its id, gets what its list's rows carry besides what was sent.
            JsonObject saved = store.Upsert(resource, record);
            string sent = saved.ToJsonString();
            stored.Add(Records.Complete(store, resource, saved).ToJsonString() == sent ? saved : store.Upsert(resource, saved));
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
        if (id is null && body is JsonObject sent && JsonStore.IdName(sent) is string idName && JsonStore.IdText(sent[idName]) is not ("" or "0" or "null"))
        {
            id = JsonStore.IdText(sent[idName]);
        }
        var deleted = new List<JsonObject>();
        var all = store.All(resource);
        // Without an id, the records that match the route's values or the sent record's (a user and
        // a company, say); values that no record carries match nothing.
        var values = query.Concat(Scalars(body)).Where(v => !v.Key.Equals("id", StringComparison.OrdinalIgnoreCase)).ToList();
        if (id is not null)
        {
            if (store.Delete(resource, id) is JsonObject one)
            {
                deleted.Add(one);
            }
        }
        else if (values.Any(v => all.Any(r => JsonStore.FieldName(r, v.Key) is not null)))
        {
            foreach (var match in JsonStore.Filter(all, values).ToList())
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
        // A page size of 0 (a request that leaves it unset) takes the server's default page.
        JsonObject body = PageBody(records, Math.Max(page, 1), size > 0 ? size : 50);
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

    /// <summary>A value from the route as JSON: a number or true/false when it reads as one (a code such as "007" stays text), else text.</summary>
    private static JsonNode? Scalar(string value)
    {
        if (bool.TryParse(value, out bool flag))
        {
            return JsonValue.Create(flag);
        }
        if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number) && !(value.Length > 1 && value[0] == '0' && value[1] != '.'))
        {
            return JsonValue.Create(number);
        }
        return value == "" || value == "null" ? null : JsonValue.Create(value);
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
