// Stand-in for the Syncfusion package (Syncfusion.Blazor): fetches a data-bound component's records from a URL, an adaptor or a local list.
using System.Collections;
using System.Globalization;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor
{
    /// <summary>
    /// A component that reads through a DataManager (grids, drop-downs, ...) implements this; the DataManager
    /// placed inside it registers itself on initialisation and tells it when its source changes.
    /// </summary>
    public interface IDataManagerHost
    {
        void SetDataManager(DataManager dataManager);

        /// <summary>Called when the manager's Url, Data or Adaptor changed: the host reads again.</summary>
        void DataManagerChanged();
    }

    /// <summary>
    /// Reads records for its parent. With a custom adaptor inside it (Adaptors.CustomAdaptor) the adaptor's
    /// ReadAsync answers; with Data and no Url the records are filtered, sorted and paged in memory; otherwise
    /// the Url is called through the application's HttpClient:
    /// WebApiAdaptor sends GET Url?$skip=&amp;$top=&amp;$inlinecount=allpages (plus $orderby, $filter and the query's
    /// parameters); UrlAdaptor and AspNetCoreAdaptor POST the DataManagerRequest as JSON. The answer may be a
    /// JSON array or an object with Items/Result and Count. With Offline the Url is read once and kept.
    /// </summary>
    public class DataManager : ComponentBase
    {
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            ReferenceHandler = ReferenceHandler.IgnoreCycles
        };

        private DataAdaptor adaptor;
        private IList offlineCache;
        private string lastSource;

        [Parameter] public string Url { get; set; }
        [Parameter] public Adaptors Adaptor { get; set; }
        [Parameter] public object Data { get; set; }
        [Parameter] public bool Offline { get; set; }
        [Parameter] public bool CrossDomain { get; set; }
        [Parameter] public string CrudUrl { get; set; }
        [Parameter] public IDictionary<string, string> Headers { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        [CascadingParameter] public IDataManagerHost Parent { get; set; }

        [Inject] private IServiceProvider Services { get; set; }

        internal void SetAdaptor(DataAdaptor dataAdaptor)
        {
            adaptor = dataAdaptor;
            Parent?.DataManagerChanged();
        }

        protected override void OnInitialized()
        {
            lastSource = SourceKey();
            Parent?.SetDataManager(this);
        }

        protected override void OnParametersSet()
        {
            var source = SourceKey();
            if (source != lastSource)
            {
                lastSource = source;
                offlineCache = null;
                Parent?.DataManagerChanged();
            }
        }

        private string SourceKey() => $"{Url}|{Adaptor}|{Data?.GetHashCode()}";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<DataManager>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        private HttpClient Http => Services?.GetService<HttpClient>() ?? throw new InvalidOperationException("SfDataManager needs an HttpClient service to read " + Url);

        /// <summary>Reads the records that the request asks for; itemType is the type the records are read as.</summary>
        public async Task<DataResult> ExecuteAsync(DataManagerRequest request, Type itemType)
        {
            request ??= new DataManagerRequest();
            if (Adaptor == Adaptors.CustomAdaptor && adaptor != null)
            {
                return ToResult(await adaptor.ReadAsync(request));
            }
            if (Data is IEnumerable local && string.IsNullOrEmpty(Url))
            {
                return DataOperations.Execute(local, request);
            }
            if (string.IsNullOrEmpty(Url))
            {
                return new DataResult { Result = Array.Empty<object>(), Count = 0 };
            }
            if (Offline)
            {
                offlineCache ??= ToList((await FetchAsync(new DataManagerRequest(), itemType)).Result);
                return DataOperations.Execute(offlineCache, request);
            }
            return await FetchAsync(request, itemType);
        }

        private async Task<DataResult> FetchAsync(DataManagerRequest request, Type itemType)
        {
            using var message = Adaptor == Adaptors.WebApiAdaptor
                ? new HttpRequestMessage(HttpMethod.Get, WebApiUrl(request))
                : new HttpRequestMessage(HttpMethod.Post, Url) { Content = JsonContent.Create(RequestBody(request)) };
            AddHeaders(message);
            using var response = await Http.SendAsync(message);
            response.EnsureSuccessStatusCode();
            var text = await response.Content.ReadAsStringAsync();
            return Parse(text, itemType);
        }

        private string WebApiUrl(DataManagerRequest request)
        {
            var query = new List<string>();
            if (request.Skip > 0)
            {
                query.Add("$skip=" + request.Skip);
            }
            if (request.Take > 0)
            {
                query.Add("$top=" + request.Take);
            }
            if (request.RequiresCounts)
            {
                query.Add("$inlinecount=allpages");
            }
            if (request.Sorted != null && request.Sorted.Count > 0)
            {
                query.Add("$orderby=" + Uri.EscapeDataString(string.Join(",", request.Sorted.Select(s =>
                    s.Name + (string.Equals(s.Direction, "descending", StringComparison.OrdinalIgnoreCase) ? " desc" : string.Empty)))));
            }
            var filters = new List<string>();
            if (request.Where != null)
            {
                filters.AddRange(request.Where.Select(ODataFilter).Where(f => f.Length > 0));
            }
            if (request.Search != null)
            {
                foreach (var search in request.Search.Where(s => !string.IsNullOrEmpty(s.Key) && s.Fields != null && s.Fields.Count > 0))
                {
                    filters.Add("(" + string.Join(" or ", search.Fields.Select(f => ODataFilter(new WhereFilter { Field = f, Operator = search.Operator ?? "contains", value = search.Key, IgnoreCase = search.IgnoreCase }))) + ")");
                }
            }
            if (filters.Count > 0)
            {
                query.Add("$filter=" + Uri.EscapeDataString(string.Join(" and ", filters)));
            }
            if (request.Params != null)
            {
                foreach (var pair in request.Params)
                {
                    query.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(ParamText(pair.Value)));
                }
            }
            if (query.Count == 0)
            {
                return Url;
            }
            return Url + (Url.Contains('?') ? "&" : "?") + string.Join("&", query);
        }

        private static string ODataFilter(WhereFilter filter)
        {
            if (filter == null)
            {
                return string.Empty;
            }
            if (filter.IsComplex || (filter.predicates != null && filter.predicates.Count > 0 && string.IsNullOrEmpty(filter.Field)))
            {
                var parts = (filter.predicates ?? new List<WhereFilter>()).Select(ODataFilter).Where(p => p.Length > 0).ToList();
                return parts.Count == 0 ? string.Empty : "(" + string.Join(string.Equals(filter.Condition, "or", StringComparison.OrdinalIgnoreCase) ? " or " : " and ", parts) + ")";
            }
            var field = filter.Field.Replace('.', '/');
            var value = filter.value;
            string literal = value == null ? "null"
                : FieldReader.IsNumber(value) || value is bool ? Convert.ToString(value, CultureInfo.InvariantCulture).ToLowerInvariant()
                : value is DateTime date ? date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                : "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            string lowered = filter.IgnoreCase && value is string ? "tolower(" + field + ")" : field;
            string text = filter.IgnoreCase && value is string ? literal.ToLowerInvariant() : literal;
            switch ((filter.Operator ?? "equal").ToLowerInvariant())
            {
                case "contains": return "substringof(" + text + "," + lowered + ")";
                case "startswith": return "startswith(" + lowered + "," + text + ")";
                case "endswith": return "endswith(" + lowered + "," + text + ")";
                case "notequal": return lowered + " ne " + text;
                case "lessthan": return field + " lt " + literal;
                case "lessthanorequal": return field + " le " + literal;
                case "greaterthan": return field + " gt " + literal;
                case "greaterthanorequal": return field + " ge " + literal;
                default: return lowered + " eq " + text;
            }
        }

        private static string ParamText(object value)
        {
            return value switch
            {
                null => string.Empty,
                DateTime date => date.ToString("o", CultureInfo.InvariantCulture),
                IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
        }

        private static object RequestBody(DataManagerRequest request)
        {
            return new Dictionary<string, object>
            {
                ["requiresCounts"] = request.RequiresCounts,
                ["skip"] = request.Skip,
                ["take"] = request.Take,
                ["sorted"] = request.Sorted,
                ["where"] = request.Where,
                ["search"] = request.Search,
                ["select"] = request.Select,
                ["params"] = request.Params
            };
        }

        private void AddHeaders(HttpRequestMessage message)
        {
            if (Headers == null)
            {
                return;
            }
            foreach (var pair in Headers)
            {
                message.Headers.Remove(pair.Key);
                message.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
            }
        }

        /// <summary>Reads an answer: a JSON array, or an object holding the records (Items/Result) and a Count.</summary>
        private static DataResult Parse(string text, Type itemType)
        {
            itemType ??= typeof(object);
            var listType = typeof(List<>).MakeGenericType(itemType);
            if (string.IsNullOrWhiteSpace(text))
            {
                return new DataResult { Result = (IList)Activator.CreateInstance(listType), Count = 0 };
            }
            using var document = JsonDocument.Parse(text);
            var root = document.RootElement;
            if (root.ValueKind == JsonValueKind.Array)
            {
                var list = (IList)root.Deserialize(listType, Json);
                return new DataResult { Result = list, Count = list.Count };
            }
            if (root.ValueKind == JsonValueKind.Object)
            {
                JsonElement items = default;
                bool found = false;
                int? count = null;
                foreach (var property in root.EnumerateObject())
                {
                    var name = property.Name.ToLowerInvariant();
                    if (!found && property.Value.ValueKind == JsonValueKind.Array && (name == "items" || name == "result" || name == "data" || name == "value"))
                    {
                        items = property.Value;
                        found = true;
                    }
                    else if ((name == "count" || name == "totalcount" || name == "totalitemcount") && property.Value.ValueKind == JsonValueKind.Number)
                    {
                        count = property.Value.GetInt32();
                    }
                }
                if (found)
                {
                    var list = (IList)items.Deserialize(listType, Json);
                    return new DataResult { Result = list, Count = count ?? list.Count };
                }
                var single = (IList)Activator.CreateInstance(listType);
                single.Add(root.Deserialize(itemType, Json));
                return new DataResult { Result = single, Count = 1 };
            }
            return new DataResult { Result = (IList)Activator.CreateInstance(listType), Count = 0 };
        }

        /// <summary>Turns what an adaptor returned into a DataResult.</summary>
        public static DataResult ToResult(object value)
        {
            switch (value)
            {
                case null:
                    return new DataResult { Result = Array.Empty<object>(), Count = 0 };
                case DataResult result:
                    return new DataResult { Result = result.Result ?? Array.Empty<object>(), Count = result.Count };
                case string:
                    return new DataResult { Result = Array.Empty<object>(), Count = 0 };
                case IEnumerable list:
                    var items = ToList(list);
                    return new DataResult { Result = items, Count = items.Count };
            }
            var type = value.GetType();
            var records = type.GetProperty("Result") ?? type.GetProperty("Items");
            var total = type.GetProperty("Count") ?? type.GetProperty("TotalCount");
            var found = records?.GetValue(value) as IEnumerable;
            var foundList = ToList(found);
            return new DataResult { Result = foundList, Count = total != null ? Convert.ToInt32(total.GetValue(value), CultureInfo.InvariantCulture) : foundList.Count };
        }

        private static IList ToList(IEnumerable items)
        {
            if (items == null)
            {
                return new List<object>();
            }
            return items as IList ?? items.Cast<object>().ToList();
        }

        /// <summary>Adds a record: to the local list, through the custom adaptor, or by POST to the Url.</summary>
        public async Task<object> InsertAsync(object record, Type itemType, string keyField = null)
        {
            if (Adaptor == Adaptors.CustomAdaptor && adaptor != null)
            {
                return await adaptor.InsertAsync(this, record, keyField) ?? record;
            }
            if (Data is IList local)
            {
                local.Add(record);
                return record;
            }
            if (string.IsNullOrEmpty(Url) && string.IsNullOrEmpty(CrudUrl))
            {
                return record;
            }
            offlineCache = null;
            return await SendAsync(HttpMethod.Post, CrudUrl ?? Url, Body("insert", record, keyField), record, itemType);
        }

        /// <summary>Saves a changed record: in the local list, through the custom adaptor, or by PUT to the Url.</summary>
        public async Task<object> UpdateAsync(object record, string keyField, Type itemType)
        {
            var key = KeyText(record, keyField);
            if (Adaptor == Adaptors.CustomAdaptor && adaptor != null)
            {
                return await adaptor.UpdateAsync(this, record, keyField, key) ?? record;
            }
            if (Data is IList local)
            {
                int index = IndexOf(local, record, keyField);
                if (index >= 0)
                {
                    local[index] = record;
                }
                return record;
            }
            if (string.IsNullOrEmpty(Url) && string.IsNullOrEmpty(CrudUrl))
            {
                return record;
            }
            offlineCache = null;
            var method = Adaptor == Adaptors.WebApiAdaptor ? HttpMethod.Put : HttpMethod.Post;
            return await SendAsync(method, CrudUrl ?? Url, Body("update", record, keyField), record, itemType);
        }

        /// <summary>Removes a record: from the local list, through the custom adaptor, or by DELETE Url/key.</summary>
        public async Task RemoveAsync(object record, string keyField)
        {
            var key = KeyText(record, keyField);
            if (Adaptor == Adaptors.CustomAdaptor && adaptor != null)
            {
                await adaptor.RemoveAsync(this, record, keyField, key);
                return;
            }
            if (Data is IList local)
            {
                int index = IndexOf(local, record, keyField);
                if (index >= 0)
                {
                    local.RemoveAt(index);
                }
                return;
            }
            if (string.IsNullOrEmpty(Url) && string.IsNullOrEmpty(CrudUrl))
            {
                return;
            }
            offlineCache = null;
            if (Adaptor == Adaptors.WebApiAdaptor)
            {
                using var message = new HttpRequestMessage(HttpMethod.Delete, Url.TrimEnd('/') + "/" + Uri.EscapeDataString(key ?? string.Empty));
                AddHeaders(message);
                using var response = await Http.SendAsync(message);
                response.EnsureSuccessStatusCode();
                return;
            }
            await SendAsync(HttpMethod.Post, CrudUrl ?? Url, new Dictionary<string, object> { ["action"] = "remove", ["key"] = key, ["keyColumn"] = keyField }, record, record?.GetType());
        }

        private object Body(string action, object record, string keyField)
        {
            if (Adaptor == Adaptors.WebApiAdaptor)
            {
                return record;
            }
            return new Dictionary<string, object> { ["action"] = action, ["value"] = record, ["keyColumn"] = keyField, ["key"] = KeyText(record, keyField) };
        }

        private async Task<object> SendAsync(HttpMethod method, string url, object body, object record, Type itemType)
        {
            using var message = new HttpRequestMessage(method, url) { Content = JsonContent.Create(body, body?.GetType() ?? typeof(object)) };
            AddHeaders(message);
            using var response = await Http.SendAsync(message);
            response.EnsureSuccessStatusCode();
            var text = await response.Content.ReadAsStringAsync();
            if (itemType == null || string.IsNullOrWhiteSpace(text))
            {
                return record;
            }
            try
            {
                using var document = JsonDocument.Parse(text);
                return document.RootElement.ValueKind == JsonValueKind.Object ? document.RootElement.Deserialize(itemType, Json) ?? record : record;
            }
            catch (JsonException)
            {
                return record;
            }
        }

        private static string KeyText(object record, string keyField)
        {
            if (record == null || string.IsNullOrEmpty(keyField))
            {
                return null;
            }
            return Convert.ToString(FieldReader.Get(record, keyField), CultureInfo.InvariantCulture);
        }

        private static int IndexOf(IList list, object record, string keyField)
        {
            int index = list.IndexOf(record);
            if (index >= 0 || string.IsNullOrEmpty(keyField))
            {
                return index;
            }
            var key = FieldReader.Get(record, keyField);
            for (int i = 0; i < list.Count; i++)
            {
                if (FieldReader.SameValue(FieldReader.Get(list[i], keyField), key))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
