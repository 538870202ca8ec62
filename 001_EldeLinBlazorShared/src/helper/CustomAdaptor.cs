using System.Collections;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Custom adaptor placed inside an SfDataManager: turns each page request of its grid, combo or
    /// list into GET Url?PageNumber=&amp;PageSize=&amp;SearchString= and reads the answer, a PagedList
    /// (list and metaData) or a plain list. With ExtraParamsIncluded the Url already carries a query
    /// string, so the paging values extend it with '&amp;'. ResetPageNumber makes the next read start
    /// again from the first page.
    /// </summary>
    public class CustomAdaptor<TValue> : DataAdaptor
    {
        [Inject] public HttpClientHelper HttpClientHelper { get; set; }

        [Parameter] public string Url { get; set; }
        [Parameter] public bool ExtraParamsIncluded { get; set; }
        [Parameter] public bool ResetPageNumber { get; set; }

        /// <summary>
        /// The data manager around it, which knows the record type of its host: in a combo, whose
        /// TValue an adaptor tag with no type of its own takes, the records are the combo's TItem.
        /// </summary>
        [CascadingParameter] public DataManager Manager { get; set; }

        /// <summary>The records of the last page read, and how many there are in all.</summary>
        public List<TValue> Data { get; private set; }
        public int Count { get; private set; }

        private bool resetPending;

        protected override void OnParametersSet()
        {
            if (ResetPageNumber)
            {
                resetPending = true;
            }
        }

        /// <summary>Drops the records read so far; the next read starts from the first page.</summary>
        public void ResetData()
        {
            Data = null;
            Count = 0;
            resetPending = true;
        }

        public override async Task<object> ReadAsync(DataManagerRequest dataManagerRequest, string key = null)
        {
            var request = dataManagerRequest ?? new DataManagerRequest();
            int pageSize = request.Take > 0 ? request.Take : 20;
            int pageNumber = resetPending ? 1 : request.Skip / pageSize + 1;
            resetPending = false;
            var query = new List<string>
            {
                "PageNumber=" + pageNumber,
                "PageSize=" + pageSize,
            };
            string search = AdaptorQuery.SearchText(request);
            if (!string.IsNullOrEmpty(search))
            {
                query.Add("SearchString=" + Uri.EscapeDataString(search));
            }
            query.AddRange(AdaptorQuery.EqualValues(request));
            string url = Url + (ExtraParamsIncluded ? "&" : "?") + string.Join("&", query);
            (IList records, Count) = await AdaptorQuery.ReadPage(HttpClientHelper, url, Manager?.ItemType ?? typeof(TValue));
            Data = records.OfType<TValue>().ToList();
            return new DataResult { Result = records, Count = Count };
        }
    }

    /// <summary>What the two adaptors share: the search text of a request and the reading of a page.</summary>
    internal static class AdaptorQuery
    {
        /// <summary>The text of the grid's search box or of the combo's filter box, if any.</summary>
        public static string SearchText(DataManagerRequest request)
        {
            var search = request.Search?.FirstOrDefault(s => !string.IsNullOrEmpty(s.Key))?.Key;
            if (!string.IsNullOrEmpty(search))
            {
                return search;
            }
            return Simple(request.Where).FirstOrDefault(f => !IsEqual(f))?.value?.ToString();
        }

        /// <summary>The request's "equal" filters (a combo looking up its value by id), as Field=value.</summary>
        public static IEnumerable<string> EqualValues(DataManagerRequest request)
        {
            return Simple(request.Where).Where(IsEqual)
                .Select(f => Uri.EscapeDataString(f.Field) + "=" + Uri.EscapeDataString(Convert.ToString(f.value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        private static bool IsEqual(WhereFilter filter) => string.Equals(filter.Operator, "equal", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(filter.Field);

        private static IEnumerable<WhereFilter> Simple(List<WhereFilter> filters)
        {
            foreach (var filter in filters ?? new List<WhereFilter>())
            {
                if (filter.IsComplex)
                {
                    foreach (var inner in Simple(filter.predicates))
                    {
                        yield return inner;
                    }
                }
                else if (filter.value != null && !string.IsNullOrEmpty(filter.value.ToString()))
                {
                    yield return filter;
                }
            }
        }

        /// <summary>Reads a PagedList (list, metaData.totalCount) or a plain list from the url.</summary>
        public static async Task<(List<TValue> Records, int Count)> ReadPage<TValue>(HttpClientHelper http, string url)
        {
            var (records, count) = await ReadPage(http, url, typeof(TValue));
            return (records.Cast<TValue>().ToList(), count);
        }

        /// <summary>Reads a PagedList (list, metaData.totalCount) or a plain list of records of the given type from the url.</summary>
        public static async Task<(IList Records, int Count)> ReadPage(HttpClientHelper http, string url, Type recordType)
        {
            var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            var answer = await http.Get<JsonElement>(url, true);
            var records = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(recordType));
            var page = answer.ValueKind == JsonValueKind.Object ? answer.Deserialize<ResponseDto.PagedList<JsonElement>>(options) : null;
            var items = answer.ValueKind == JsonValueKind.Array ? answer.EnumerateArray().ToList() : page?.List ?? new List<JsonElement>();
            foreach (var item in items)
            {
                records.Add(item.Deserialize(recordType, options));
            }
            int count = page?.MetaData != null && page.MetaData.TotalCount > 0 ? page.MetaData.TotalCount : records.Count;
            return (records, count);
        }
    }
}
