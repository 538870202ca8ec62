// Stand-in: what a stored record carries besides what the client sent. A document (a record holding its lines in ...Details lists) gets what the document lists read: its reference, the names of the partner, locations and currency it points at, its line count and total, its lines' own ids, and status 1 (Draft) when new. A master record holding its own kind of records (a product master and its products) gets what its list's rows read.
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace EldeLin.Api;

public static class Records
{
    /// <summary>Where a name is looked up when the list named for the id holds no such record: a supplier or customer is a partner.</summary>
    private static readonly Dictionary<string, string> Also = new(StringComparer.OrdinalIgnoreCase) { ["Supplier"] = "Partner", ["Customer"] = "Partner" };

    /// <summary>The lists of lines a record holds: its fields named ...Details that hold records.</summary>
    public static List<JsonArray> Lines(JsonObject record) => record
        .Where(p => p.Key.EndsWith("Details", StringComparison.OrdinalIgnoreCase) && p.Value is JsonArray a && a.All(l => l is JsonObject))
        .Select(p => (JsonArray)p.Value!).ToList();

    /// <summary>A row (a document's line, a master's product) given the plain fields of its document or master that it lacks.</summary>
    public static JsonObject WithFieldsOf(JsonObject row, JsonObject parent)
    {
        foreach (var (name, value) in parent.Where(p => p.Value is JsonValue && JsonStore.FieldName(row, p.Key) is null).ToList())
        {
            row[name] = value!.DeepClone();
        }
        return row;
    }

    /// <summary>Fills in what a stored document or master record leaves empty; other records are left as they are.</summary>
    public static JsonObject Complete(JsonStore store, string resource, JsonObject record)
    {
        return JsonStore.IdName(record) is not string idName ? record
            : Lines(record).Count > 0 ? Document(store, resource, record, idName)
            : Master(store, resource, record, idName);
    }

    /// <summary>
    /// A master record holds records of its own list's kind (a product master's "products"): they get their own ids
    /// (the first one the master's) and the master's id in their ...MasterId field, and the master, a row of its list
    /// too, takes the plain fields its first one holds and it lacks (ProductName, the master id).
    /// </summary>
    private static JsonObject Master(JsonStore store, string resource, JsonObject master, string idName)
    {
        string key = JsonStore.Key(resource.Split('/')[0]);
        string? listName = master.Select(p => p.Key).FirstOrDefault(k => JsonStore.Key(k).Equals(key, StringComparison.OrdinalIgnoreCase)
            && master[k] is JsonArray a && a.Count > 0 && a.All(r => r is JsonObject));
        if (listName is null)
        {
            return master;
        }
        var members = ((JsonArray)master[listName]!).OfType<JsonObject>().ToList();
        string masterId = key + "MasterId";
        JsonNode? id = master[idName]?.DeepClone();
        // The ids the list's other rows and their own members hold.
        var taken = store.All(resource).Where(r => JsonStore.IdText(r[idName]) != JsonStore.IdText(id))
            .SelectMany(r => new[] { r }.Concat((r[JsonStore.FieldName(r, listName) ?? listName] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()))
            .Concat(members).Select(r => JsonStore.IdName(r) is string n ? JsonStore.IdText(r[n]) : "").ToHashSet();
        long next = taken.Append(JsonStore.IdText(id)).Select(t => long.TryParse(t, out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
        foreach (JsonObject member in members)
        {
            string memberId = JsonStore.IdName(member) ?? "id";
            if (IsEmpty(member[memberId]))
            {
                member[memberId] = taken.Add(JsonStore.IdText(id)) ? id?.DeepClone() : next++;
            }
            string field = JsonStore.FieldName(member, masterId) ?? masterId;
            if (IsEmpty(member[field]))
            {
                member[field] = id?.DeepClone();
            }
            // Its own rows (a product's units) get ids of their own too, after the member's: product 5's units are 501, 502...
            long memberNumber = long.TryParse(JsonStore.IdText(member[memberId]), out long n) ? n : 0;
            foreach (var rows in member.Select(p => p.Value).OfType<JsonArray>())
            {
                int position = 0;
                foreach (JsonObject row in rows.OfType<JsonObject>())
                {
                    position++;
                    if (JsonStore.IdName(row) is string rowId && IsEmpty(row[rowId]))
                    {
                        row[rowId] = memberNumber * 100 + position;
                    }
                }
            }
        }
        foreach (var (name, value) in members[0].ToList())
        {
            string field = JsonStore.FieldName(master, name) ?? name;
            if (value is JsonValue && name != JsonStore.IdName(members[0]) && IsEmpty(master[field]))
            {
                master[field] = value.DeepClone();
            }
        }
        return master;
    }

    private static JsonObject Document(JsonStore store, string resource, JsonObject document, string idName)
    {
        var lists = Lines(document);
        JsonNode? id = document[idName]?.DeepClone();
        long next = store.All(resource).SelectMany(Lines).SelectMany(l => l.OfType<JsonObject>())
            .Select(l => JsonStore.IdName(l) is string n && long.TryParse(JsonStore.IdText(l[n]), out long v) ? v : 0).DefaultIfEmpty(0).Max() + 1;
        double total = 0;
        foreach (JsonObject line in lists.SelectMany(l => l.OfType<JsonObject>()))
        {
            string lineId = JsonStore.IdName(line) ?? "id";
            if (IsEmpty(line[lineId]))
            {
                line[lineId] = next++;
            }
            // The line points at its document (documentHeaderId, stockHeaderId).
            foreach (string field in line.Select(p => p.Key).Where(k => k.EndsWith("HeaderId", StringComparison.OrdinalIgnoreCase)).ToList())
            {
                if (IsEmpty(line[field]))
                {
                    line[field] = id?.DeepClone();
                }
            }
            // The line's net or amount, or else its quantity at its cost.
            total += new[] { Number(line, "net"), Number(line, "netAmount"), Number(line, "amount"), Number(line, "totalCost"),
                (Number(line, "qty") ?? 0) * new[] { Number(line, "unitCost"), Number(line, "cost"), Number(line, "price") }.FirstOrDefault(v => v is not null and not 0) }
                .FirstOrDefault(v => v is not null and not 0) ?? 0;
        }
        document[JsonStore.FieldName(document, "ItemCounts") ?? "itemCounts"] = lists.Sum(l => l.Count);
        // A receipt's additional costs, kept apart from its lines, count in its total as its page's net counts them.
        document[JsonStore.FieldName(document, "TotalAmountForList") ?? "totalAmountForList"] = Math.Round(total + (Number(document, "additionalCharges") ?? 0), 3);
        string status = JsonStore.FieldName(document, "DocumentStatusId") ?? "documentStatusId";
        if (IsEmpty(document[status]))
        {
            document[status] = 1;
        }
        // A voucher's list reads what was paid on it as a number: 0 while nothing is (its other numbers are never sent empty).
        if (JsonStore.FieldName(document, "AmountPaid") is string paid && document[paid] is null)
        {
            document[paid] = 0;
        }
        string reference = JsonStore.FieldName(document, "ReferenceNumber") ?? "referenceNumber";
        if (IsEmpty(document[reference]))
        {
            // The document type's code and the document's number: PO-00002.
            string? typeId = JsonStore.FieldName(document, "DocumentTypeId") is string t ? JsonStore.IdText(document[t]) : null;
            JsonObject? type = typeId is null ? null : store.Find("DocumentType", typeId);
            string code = type is not null && JsonStore.FieldName(type, "DocumentCode") is string c ? JsonStore.IdText(type[c]) : JsonStore.Key(resource).ToUpperInvariant();
            document[reference] = $"{code}-{JsonStore.IdText(id).PadLeft(5, '0')}";
        }
        // A voucher (its page's lines in voucherItems) is known by its reference, and its own lines, when it has them, come to
        // its total with their tax, as its page's footer shows it: its page sends neither.
        if (JsonStore.FieldName(document, "VoucherItems") is string items)
        {
            string code = JsonStore.FieldName(document, "VoucherCode") ?? "voucherCode";
            if (IsEmpty(document[code]))
            {
                document[code] = document[reference]!.DeepClone();
            }
            var lines = (document[items] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            if (lines.Count > 0)
            {
                document[JsonStore.FieldName(document, "Total") ?? "total"] = Math.Round(lines.Sum(l => (Number(l, "amount") ?? 0) + (Number(l, "taxAmount") ?? 0)), 3);
            }
        }
        // A name beside an id (supplierName beside supplierId, targetLocationName beside targetLocationId) is the name of the record it points at;
        // a delivery order from an internal location (source type 1) holds that location where a supplier would be.
        bool fromLocation = JsonStore.FieldName(document, "SourceType") is string sourceType && JsonStore.IdText(document[sourceType]) == "1";
        foreach (string nameField in document.Select(p => p.Key).Where(k => k.Length > 4 && k.EndsWith("Name", StringComparison.OrdinalIgnoreCase) && IsEmpty(document[k])).ToList())
        {
            string prefix = nameField[..^4];
            string list = fromLocation && prefix.Equals("supplier", StringComparison.OrdinalIgnoreCase) ? "location" : prefix;
            if (JsonStore.FieldName(document, prefix + "Id") is string idField && !IsEmpty(document[idField]) && NameOf(store, list, JsonStore.IdText(document[idField])) is string name)
            {
                document[nameField] = name;
            }
        }
        return document;
    }

    /// <summary>The name of the record an id points at: in the list of the id's name or of its last word (targetLocation: Location), else the partners.</summary>
    private static string? NameOf(JsonStore store, string prefix, string id)
    {
        string word = Regex.Match(prefix, "[A-Z]?[a-z0-9]+$").Value;
        var lists = new[] { prefix, word, Also.GetValueOrDefault(word) ?? "" }.Where(l => l.Length > 0).Select(l => char.ToUpperInvariant(l[0]) + l[1..]).Distinct();
        foreach (string list in lists)
        {
            if (store.Find(list, id) is JsonObject record)
            {
                string? field = JsonStore.FieldName(record, list + "Name") ?? JsonStore.FieldName(record, word + "Name") ?? JsonStore.FieldName(record, "Name")
                    ?? record.Select(p => p.Key).FirstOrDefault(k => k.EndsWith("Name", StringComparison.OrdinalIgnoreCase) && record[k] is JsonValue);
                if (field is not null && !IsEmpty(record[field]))
                {
                    return JsonStore.IdText(record[field]);
                }
            }
        }
        return null;
    }

    private static double? Number(JsonObject record, string name) =>
        JsonStore.FieldName(record, name) is string f && record[f] is JsonValue v && v.GetValueKind() == JsonValueKind.Number ? v.GetValue<double>() : null;

    private static bool IsEmpty(JsonNode? node) => JsonStore.IdText(node) is "" or "0" or "null" or "00000000-0000-0000-0000-000000000000";
}
