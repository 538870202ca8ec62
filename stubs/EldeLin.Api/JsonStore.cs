// Stand-in store: every resource (the first segment after api/) is a list of JSON records, kept in memory and seeded from seed/*.json.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public class JsonStore
{
    private readonly Dictionary<string, List<JsonObject>> resources = new(StringComparer.OrdinalIgnoreCase);
    private readonly object sync = new();

    /// <summary>Answer kinds per route ("R Resource/Action/*" for reads, "W ..." for writes).</summary>
    public Dictionary<string, string> RouteKinds { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The lists the vouchers are kept in. The client posts, unposts and deletes a voucher and reads its receipt's lines
    /// by its id alone (api/AdvancedVoucher/Post/{id}, api/Voucher/UnPost/{id}), so one numbering runs through them.
    /// </summary>
    public static readonly string[] VoucherLists = { "Bill", "Invoice", "AssetBill", "AssetInvoice", "AdvancedVoucher", "BillReturn", "InvoiceReturn", "Voucher", "Disburesment", "BankTransfer", "DiscountVoucher", "PosConcil" };

    /// <summary>Raised after a record is added or changed, with the resource name and the record.</summary>
    public event Action<string, JsonObject>? Changed;

    public static JsonStore Load(string seedFolder)
    {
        var store = new JsonStore();
        if (!Directory.Exists(seedFolder))
        {
            return store;
        }
        foreach (string file in Directory.GetFiles(seedFolder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
        {
            // Service.Types.json seeds the list "Service/Types" that api/Service/Types reads.
            string name = Path.GetFileNameWithoutExtension(file).Replace('.', '/');
            JsonNode? node = JsonNode.Parse(File.ReadAllText(file));
            if (name == "_routes" && node is JsonObject kinds)
            {
                foreach (var pair in kinds)
                {
                    store.RouteKinds[pair.Key] = pair.Value!.GetValue<string>();
                }
            }
            else if (node is JsonArray array)
            {
                store.Create(name);
                foreach (JsonObject record in array.OfType<JsonObject>())
                {
                    store.Add(name, (JsonObject)record.DeepClone(), raise: false);
                }
            }
        }
        return store;
    }

    /// <summary>
    /// Resource names are matched without case and without a plural "s", so api/Location and
    /// api/Locations share one list.
    /// </summary>
    public static string Key(string resource)
    {
        return resource.Length > 3 && resource.EndsWith('s') && !resource.EndsWith("ss", StringComparison.OrdinalIgnoreCase)
            ? resource[..^1]
            : resource;
    }

    /// <summary>Whether the list has been seeded or written to.</summary>
    public bool Has(string resource)
    {
        lock (sync)
        {
            return resources.ContainsKey(Key(resource));
        }
    }

    private void Create(string resource)
    {
        lock (sync)
        {
            resources.TryAdd(Key(resource), new List<JsonObject>());
        }
    }

    public List<JsonObject> All(string resource)
    {
        lock (sync)
        {
            return resources.TryGetValue(Key(resource), out var list)
                ? list.Select(r => (JsonObject)r.DeepClone()).ToList()
                : new List<JsonObject>();
        }
    }

    public JsonObject? Find(string resource, string id)
    {
        lock (sync)
        {
            return resources.TryGetValue(Key(resource), out var list)
                ? (JsonObject?)list.FirstOrDefault(r => SameId(r, id))?.DeepClone()
                : null;
        }
    }

    public JsonObject Add(string resource, JsonObject record, bool raise = true)
    {
        JsonObject stored;
        lock (sync)
        {
            if (!resources.TryGetValue(Key(resource), out var list))
            {
                resources[Key(resource)] = list = new List<JsonObject>();
            }
            string? idName = IdName(record);
            JsonNode? id = idName is null ? null : record[idName];
            if (idName is null || IsEmptyId(id))
            {
                var numbered = VoucherLists.Contains(Key(resource), StringComparer.OrdinalIgnoreCase) ? VoucherLists.SelectMany(l => resources.GetValueOrDefault(l) ?? new()) : list;
                long next = numbered.Select(r => NumericId(r)).DefaultIfEmpty(0).Max() + 1;
                record[idName ?? "id"] = next;
            }
            int at = idName is null ? -1 : list.FindIndex(r => SameId(r, IdText(record[idName])));
            if (at >= 0)
            {
                // A changed record keeps its place in the list.
                list.RemoveAll(r => SameId(r, IdText(record[idName!])));
                list.Insert(Math.Min(at, list.Count), record);
            }
            else
            {
                list.Add(record);
            }
            stored = (JsonObject)record.DeepClone();
        }
        if (raise)
        {
            Changed?.Invoke(resource, stored);
        }
        return stored;
    }

    /// <summary>Replaces the record with the same id, keeping the fields the new one leaves out; adds it when none has that id.</summary>
    public JsonObject Upsert(string resource, JsonObject record)
    {
        string? idName = IdName(record);
        if (idName is null || IsEmptyId(record[idName]))
        {
            return Add(resource, record);
        }
        JsonObject? existing = Find(resource, IdText(record[idName]));
        if (existing is not null)
        {
            foreach (var pair in record.ToList())
            {
                existing[FieldName(existing, pair.Key) ?? pair.Key] = pair.Value?.DeepClone();
            }
            record = existing;
        }
        return Add(resource, record);
    }

    public JsonObject? Delete(string resource, string id)
    {
        lock (sync)
        {
            if (!resources.TryGetValue(Key(resource), out var list))
            {
                return null;
            }
            JsonObject? found = list.FirstOrDefault(r => SameId(r, id));
            if (found is not null)
            {
                list.Remove(found);
            }
            return found;
        }
    }

    /// <summary>
    /// Keeps the records whose fields equal every given value. A value whose name no record
    /// carries, or that a record's field could not hold as such, is not a filter on it; "SearchString"
    /// matches any text field that contains it.
    /// </summary>
    public static IEnumerable<JsonObject> Filter(IEnumerable<JsonObject> records, IEnumerable<KeyValuePair<string, string>> values)
    {
        var list = records.ToList();
        foreach (var (name, value) in values)
        {
            if (string.IsNullOrWhiteSpace(value) || value == "null")
            {
                continue;
            }
            if (name.Equals("SearchString", StringComparison.OrdinalIgnoreCase) || name.Equals("search", StringComparison.OrdinalIgnoreCase))
            {
                list = list.Where(r => r.Any(p => p.Value is JsonValue v && v.GetValueKind() == JsonValueKind.String
                    && v.GetValue<string>().Contains(value, StringComparison.OrdinalIgnoreCase))).ToList();
                continue;
            }
            if (!list.Any(r => FilterField(r, name) is not null))
            {
                continue;
            }
            // An id of 0 that no record holds is "none chosen" (api/Product/ProductSearchAndinfo?categoryId=0): all records.
            if (value == "0" && list.Any(r => FilterField(r, name)?.EndsWith("Id", StringComparison.OrdinalIgnoreCase) == true)
                && !list.Any(r => FilterField(r, name) is string zero && Matches(r[zero], value)))
            {
                continue;
            }
            list = list.Where(r => FilterField(r, name) is string field && (Matches(r[field], value) || !Holds(r[field], value))).ToList();
        }
        return list;
    }

    /// <summary>
    /// Whether a field could hold the value as such: a text holds any text, and a number or date
    /// when it is a code with digits ("RICE-5", "6280000000011"); a number, date or flag holds one
    /// of its kind. A unit named "Bag" does not hold Unit=1, nor a status id "Open"; a field with
    /// no value holds anything.
    /// </summary>
    private static bool Holds(JsonNode? field, string value)
    {
        if (field is not JsonValue v || IdText(v) == "")
        {
            return true;
        }
        string text = IdText(v);
        string asked = bool.TryParse(value, out _) ? "flag"
            : decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? "number"
            : DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _) ? "date"
            : "text";
        return v.GetValueKind() switch
        {
            JsonValueKind.String => asked == "text" || text.Any(char.IsDigit),
            JsonValueKind.Number => asked == "number",
            JsonValueKind.True or JsonValueKind.False => asked == "flag",
            _ => true,
        };
    }

    public static bool Matches(JsonNode? node, string value)
    {
        if (node is JsonArray array)
        {
            return array.Any(item => Matches(item, value));
        }
        if (node is not JsonValue v)
        {
            return false;
        }
        string text = v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
        if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var a)
            && decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var b))
        {
            return a == b;
        }
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d1)
            && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d2))
        {
            return d1.Date == d2.Date;
        }
        return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
    }

    public static string? FieldName(JsonObject record, string name)
    {
        return record.Select(p => p.Key).FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The field a value filters on: the one of that name, or else the first field whose name ends with it
    /// (api/Machines/GetMachineByName/{Name} looks at machineName).
    /// </summary>
    public static string? FilterField(JsonObject record, string name)
    {
        // Of a document's fields, its own come first: typeId is documentTypeId rather than reasonTypeId.
        return FieldName(record, name)
            ?? record.Select(p => p.Key).Where(k => name.Length >= 4 && k.EndsWith(name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(k => k.Equals("document" + name, StringComparison.OrdinalIgnoreCase) ? 0 : 1).FirstOrDefault()
            // A value named for what it points at (api/Employee?PartnerType=5) filters on its id (partnerTypeId).
            ?? FieldName(record, name + "Id")
            // A reference named in short (api/Transfer/ByReference?refNo=) is the record's reference number.
            ?? (name.Equals("refNo", StringComparison.OrdinalIgnoreCase) ? FieldName(record, "referenceNumber") : null);
    }

    public static string? IdName(JsonObject record) => FieldName(record, "id");

    public static string IdText(JsonNode? id) => id is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : id?.ToJsonString() ?? "";

    private static bool IsEmptyId(JsonNode? id)
    {
        string text = IdText(id);
        return text is "" or "0" or "null" or "00000000-0000-0000-0000-000000000000";
    }

    private static long NumericId(JsonObject record)
    {
        return IdName(record) is string name && long.TryParse(IdText(record[name]), out long id) ? id : 0;
    }

    private static bool SameId(JsonObject record, string id)
    {
        return IdName(record) is string name && string.Equals(IdText(record[name]), id, StringComparison.OrdinalIgnoreCase);
    }
}
