// Stand-in answers to the client's data managers: a GET with $skip/$top/$orderby/$filter (OData) gets { Items, Count }; a POSTed request { skip, take, sorted, where, search } gets { result, count }.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace EldeLin.Api;

public static class DataManagerQuery
{
    public static bool IsODataQuery(IQueryCollection query) =>
        query.ContainsKey("$top") || query.ContainsKey("$skip") || query.ContainsKey("$inlinecount") || query.ContainsKey("$filter") || query.ContainsKey("$orderby");

    public static bool IsRequestBody(JsonNode? body) => body is JsonObject o && JsonStore.FieldName(o, "requiresCounts") is not null;

    public static JsonObject ODataPage(List<JsonObject> records, IQueryCollection query)
    {
        IEnumerable<JsonObject> rows = records;
        string filter = query["$filter"].ToString();
        if (filter != "")
        {
            rows = rows.Where(r => new Filter(filter).Evaluate(r));
        }
        string order = query["$orderby"].ToString();
        foreach (string part in order.Split(',', StringSplitOptions.RemoveEmptyEntries).Reverse())
        {
            string[] words = part.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            rows = Sort(rows, words[0].Replace('/', '.'), words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase));
        }
        var all = rows.ToList();
        int skip = int.TryParse(query["$skip"], out int s) ? s : 0;
        int top = int.TryParse(query["$top"], out int t) ? t : all.Count;
        return new JsonObject
        {
            ["Items"] = new JsonArray(all.Skip(skip).Take(top).Cast<JsonNode>().ToArray()),
            ["Count"] = all.Count,
        };
    }

    public static JsonObject RequestPage(List<JsonObject> records, JsonObject request)
    {
        IEnumerable<JsonObject> rows = records;
        if (Get(request, "where") is JsonArray where)
        {
            rows = rows.Where(r => where.OfType<JsonObject>().All(w => Where(w, r)));
        }
        if (Get(request, "search") is JsonArray search)
        {
            foreach (JsonObject s in search.OfType<JsonObject>())
            {
                string key = Get(s, "key")?.ToString() ?? "";
                var fields = (Get(s, "fields") as JsonArray)?.Select(f => f?.ToString() ?? "").ToList() ?? new List<string>();
                rows = rows.Where(r => key == "" || fields.Any(f => (Value(r, f)?.ToString() ?? "").Contains(key, StringComparison.OrdinalIgnoreCase)));
            }
        }
        if (Get(request, "sorted") is JsonArray sorted)
        {
            foreach (JsonObject sort in sorted.OfType<JsonObject>().Reverse())
            {
                rows = Sort(rows, Get(sort, "name")?.ToString() ?? "", (Get(sort, "direction")?.ToString() ?? "").StartsWith("desc", StringComparison.OrdinalIgnoreCase));
            }
        }
        var all = rows.ToList();
        int skip = Get(request, "skip") is JsonValue sv && sv.TryGetValue(out int s2) ? s2 : 0;
        int take = Get(request, "take") is JsonValue tv && tv.TryGetValue(out int t2) && t2 > 0 ? t2 : all.Count;
        return new JsonObject
        {
            ["result"] = new JsonArray(all.Skip(skip).Take(take).Cast<JsonNode>().ToArray()),
            ["count"] = all.Count,
        };
    }

    private static bool Where(JsonObject filter, JsonObject record)
    {
        if (Get(filter, "predicates") is JsonArray predicates && predicates.Count > 0 && string.IsNullOrEmpty(Get(filter, "field")?.ToString()))
        {
            var results = predicates.OfType<JsonObject>().Select(p => Where(p, record));
            return (Get(filter, "condition")?.ToString() ?? "and").Equals("or", StringComparison.OrdinalIgnoreCase) ? results.Any(x => x) : results.All(x => x);
        }
        string field = Get(filter, "field")?.ToString() ?? "";
        JsonNode? value = Get(filter, "value");
        return Compare(Value(record, field), Get(filter, "operator")?.ToString() ?? "equal", value is JsonValue v ? JsonStore.IdText(v) : null);
    }

    /// <summary>Compares a field with a value by a data manager operator (equal, contains, greaterthan, ...).</summary>
    private static bool Compare(JsonNode? field, string op, string? value)
    {
        string text = field is JsonValue fv ? JsonStore.IdText(fv) : field?.ToJsonString() ?? "";
        value ??= "";
        int order = decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var b)
            ? a.CompareTo(b)
            : DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d1) && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d2)
                ? d1.CompareTo(d2)
                : string.Compare(text, value, StringComparison.OrdinalIgnoreCase);
        return op.ToLowerInvariant() switch
        {
            "contains" or "substringof" => text.Contains(value, StringComparison.OrdinalIgnoreCase),
            "startswith" => text.StartsWith(value, StringComparison.OrdinalIgnoreCase),
            "endswith" => text.EndsWith(value, StringComparison.OrdinalIgnoreCase),
            "notequal" or "ne" => order != 0,
            "greaterthan" or "gt" => order > 0,
            "greaterthanorequal" or "ge" => order >= 0,
            "lessthan" or "lt" => order < 0,
            "lessthanorequal" or "le" => order <= 0,
            _ => order == 0 || (value == "null" && field is null),
        };
    }

    private static IEnumerable<JsonObject> Sort(IEnumerable<JsonObject> rows, string field, bool descending)
    {
        Func<JsonObject, (decimal, string)> key = r =>
        {
            string text = Value(r, field) is JsonNode n ? JsonStore.IdText(n) : "";
            return (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0, text);
        };
        return descending ? rows.OrderByDescending(key) : rows.OrderBy(key);
    }

    /// <summary>A field by name, without case; "A.B" reads into nested objects.</summary>
    private static JsonNode? Value(JsonObject record, string path)
    {
        JsonNode? node = record;
        foreach (string part in path.Split('.', '/'))
        {
            node = node is JsonObject o && JsonStore.FieldName(o, part) is string f ? o[f] : null;
        }
        return node;
    }

    private static JsonNode? Get(JsonObject o, string name) => JsonStore.FieldName(o, name) is string f ? o[f] : null;

    /// <summary>Evaluates an OData $filter: and/or, parentheses, eq/ne/gt/ge/lt/le, substringof, contains, startswith, endswith, tolower.</summary>
    private class Filter
    {
        private readonly List<string> tokens;
        private int at;
        private JsonObject record = new();

        public Filter(string text)
        {
            tokens = Regex.Matches(text, @"'(?:[^']|'')*'|[(),]|[^\s(),']+").Select(m => m.Value).ToList();
        }

        public bool Evaluate(JsonObject row)
        {
            record = row;
            at = 0;
            try
            {
                return Or();
            }
            catch (Exception e) when (e is ArgumentOutOfRangeException or FormatException)
            {
                // A $filter that runs past its last token, or makes a FormatException while it is
                // read, matches every row here. An OData service answers an invalid $filter with
                // an error instead.
                return true;
            }
        }

        private string Peek => at < tokens.Count ? tokens[at] : "";

        private bool Or()
        {
            bool result = And();
            while (Peek.Equals("or", StringComparison.OrdinalIgnoreCase))
            {
                at++;
                result |= And();
            }
            return result;
        }

        private bool And()
        {
            bool result = Term();
            while (Peek.Equals("and", StringComparison.OrdinalIgnoreCase))
            {
                at++;
                result &= Term();
            }
            return result;
        }

        private bool Term()
        {
            if (Peek.Equals("not", StringComparison.OrdinalIgnoreCase))
            {
                at++;
                return !Term();
            }
            if (Peek == "(")
            {
                at++;
                bool inner = Or();
                at++;
                return inner;
            }
            string name = tokens[at].ToLowerInvariant();
            if (name is "substringof" or "contains" or "startswith" or "endswith")
            {
                at += 2;
                (JsonNode? first, string? firstText) = Operand();
                at++;
                (JsonNode? second, string? secondText) = Operand();
                at++;
                // contains, startswith, endswith and substringof also ignore case here, unlike
                // OData. A filter such as contains(Name,'ab') matches a Name of "xABy".
                return name == "substringof"
                    ? Compare(second, "contains", firstText)
                    : Compare(first, name, secondText);
            }
            (JsonNode? left, _) = Operand();
            string op = tokens[at++];
            (_, string? right) = Operand();
            // Through Compare, eq, ne, gt and the other operators compare text without regard to
            // case here. In OData these string comparisons are case-sensitive.
            return Compare(left, op, right);
        }

        /// <summary>A field (the record's value), a quoted text, a datetime literal or a plain literal (its text).</summary>
        private (JsonNode? field, string? text) Operand()
        {
            string token = tokens[at++];
            if (token.Equals("tolower", StringComparison.OrdinalIgnoreCase) || token.Equals("toupper", StringComparison.OrdinalIgnoreCase))
            {
                // tolower and toupper give their inner operand unchanged here. OData converts the
                // case, but the comparisons here ignore case anyway, so the result matches for
                // most filters.
                at++;
                var inner = Operand();
                at++;
                return inner;
            }
            if (token.Equals("datetime", StringComparison.OrdinalIgnoreCase) && Peek.StartsWith('\''))
            {
                // An OData datetime literal, datetime'2026-03-01T00:00:00.000Z': the quoted date.
                return Operand();
            }
            if (token.StartsWith('\''))
            {
                string text = token[1..^1].Replace("''", "'");
                return (JsonValue.Create(text), text);
            }
            if (Regex.IsMatch(token, @"^[A-Za-z_][\w/.]*$") && token is not ("true" or "false" or "null"))
            {
                JsonNode? field = Value(record, token);
                return (field, field is JsonValue v ? JsonStore.IdText(v) : null);
            }
            return (JsonValue.Create(token), token);
        }
    }
}
