// Stand-in: dashboards' counts and panels computed from the stored records, by the rules of seed/_figures.json.
using System.Text.Json.Nodes;

namespace EldeLin.Api;

/// <summary>
/// A rule answers a read route ("route": "SupportTicket/Cards") from the store. A count rule sets one
/// field of the answer ("field") to the number of records of a list ("count") that match. A rows rule
/// lists the records of a list ("rows") that match, or their lines ("lines": true, each line taking the
/// plain fields of its document that it lacks), summed or counted per value ("by": "productId" with
/// "sum": "qty", or with "tally": the field that takes the count),
/// newest first ("newest": true), with fields copied under the names the screen reads ("as"), at most
/// the query's Take of them. A record matches when its fields hold every value of "where" (a value
/// "!x": anything but x; "a.b": field b of the records listed in a) and no set of "except".
/// </summary>
public static class Figures
{
    public const string Rules = "_figures";

    /// <summary>The answer to the route: an object of counts, or rows; null when no rule answers the route.</summary>
    public static object? Answer(JsonStore store, string[] segments, List<KeyValuePair<string, string>> query)
    {
        string route = string.Join('/', segments);
        var rules = store.All(Rules).Where(r => Text(r, "route").Equals(route, StringComparison.OrdinalIgnoreCase)).ToList();
        if (rules.Count == 0)
        {
            return null;
        }
        if (rules.All(r => r["count"] is not null))
        {
            var counts = new JsonObject();
            foreach (JsonObject rule in rules)
            {
                counts[Text(rule, "field")] = Matching(store, rule, Text(rule, "count")).Count();
            }
            return counts;
        }
        JsonObject rows = rules[0];
        var records = Matching(store, rows, Text(rows, "rows"));
        if (rows["lines"] is not null)
        {
            records = records.SelectMany(document => Records.Lines(document).SelectMany(l => l.OfType<JsonObject>())
                .Select(line => Records.WithFieldsOf((JsonObject)line.DeepClone(), document)));
        }
        if (rows["newest"] is not null)
        {
            records = records.Reverse();
        }
        if (rows["by"] is not null)
        {
            // Per value of "by": the sum of the "sum" field, or the number of records in a "tally" field; most first.
            string total = rows["sum"] is not null ? Text(rows, "sum") : Text(rows, "tally");
            records = records.GroupBy(r => JsonStore.IdText(Value(r, Text(rows, "by")))).Select(group =>
            {
                var first = (JsonObject)group.First().DeepClone();
                first[JsonStore.FieldName(first, total) ?? total] = rows["sum"] is null ? group.Count()
                    : group.Sum(r => double.TryParse(JsonStore.IdText(Value(r, total)), out double v) ? v : 0);
                return first;
            }).OrderByDescending(r => double.Parse(JsonStore.IdText(Value(r, total))));
        }
        var list = records.Select(r =>
        {
            foreach (var (name, source) in (rows["as"] as JsonObject) ?? new JsonObject())
            {
                if (Value(r, JsonStore.IdText(source)) is JsonNode value)
                {
                    r[name] = value.DeepClone();
                }
            }
            return r;
        }).ToList();
        string take = query.FirstOrDefault(q => q.Key.Equals("Take", StringComparison.OrdinalIgnoreCase)).Value ?? "";
        return int.TryParse(take, out int n) ? list.Take(n).ToList() : list;
    }

    private static IEnumerable<JsonObject> Matching(JsonStore store, JsonObject rule, string list)
    {
        var except = (rule["except"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
        return store.All(list).Where(r => Holds(r, rule["where"] as JsonObject) && !except.Any(e => Holds(r, e)));
    }

    private static bool Holds(JsonObject record, JsonObject? values)
    {
        return values is null || values.All(pair =>
        {
            string value = JsonStore.IdText(pair.Value);
            return value.StartsWith('!') ? !JsonStore.Matches(Value(record, pair.Key), value[1..]) : JsonStore.Matches(Value(record, pair.Key), value);
        });
    }

    /// <summary>The record's field of that name; "a.b": the b fields of the records listed in a, as a list.</summary>
    private static JsonNode? Value(JsonObject record, string path)
    {
        string[] parts = path.Split('.', 2);
        JsonNode? node = JsonStore.FieldName(record, parts[0]) is string field ? record[field] : null;
        if (parts.Length == 1 || node is not JsonArray items)
        {
            return parts.Length == 1 ? node : null;
        }
        return new JsonArray(items.OfType<JsonObject>().Select(item => Value(item, parts[1])?.DeepClone()).ToArray());
    }

    private static string Text(JsonObject rule, string name) => JsonStore.IdText(rule[name]);
}
