using System.Collections;
using System.Globalization;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Custom adaptor for grids whose rows come from a report or list route: each page request
    /// becomes GET URl?PageNumber=&amp;PageSize=&amp;SearchString= followed by the public values of
    /// ObjectPatameter (the screen's filter object, read at each request). With ExtraParamsIncluded
    /// URl already carries a query string. With UseExternalSearchString the search text is
    /// ExternalSearchString instead of the grid's search box. IsLoadingChanged tells the screen
    /// when a read starts (true) and ends (false).
    /// </summary>
    public class CustomAdapterV2<TValue> : DataAdaptor
    {
        [Inject] public HttpClientHelper HttpClientHelper { get; set; }

        [Parameter] public string URl { get; set; }
        [Parameter] public object ObjectPatameter { get; set; }
        [Parameter] public bool ExtraParamsIncluded { get; set; }
        [Parameter] public bool UseExternalSearchString { get; set; }
        [Parameter] public string ExternalSearchString { get; set; }
        [Parameter] public EventCallback<bool> IsLoadingChanged { get; set; }

        public override async Task<object> ReadAsync(DataManagerRequest dataManagerRequest, string key = null)
        {
            var request = dataManagerRequest ?? new DataManagerRequest();
            int pageSize = request.Take > 0 ? request.Take : 20;
            var query = new List<string>
            {
                "PageNumber=" + (request.Skip / pageSize + 1),
                "PageSize=" + pageSize,
            };
            string search = UseExternalSearchString ? ExternalSearchString : AdaptorQuery.SearchText(request);
            if (!string.IsNullOrEmpty(search))
            {
                query.Add("SearchString=" + Uri.EscapeDataString(search));
            }
            query.AddRange(Values(ObjectPatameter));
            string url = URl + (ExtraParamsIncluded || (URl ?? "").Contains('?') ? "&" : "?") + string.Join("&", query);
            await IsLoadingChanged.InvokeAsync(true);
            try
            {
                var (records, count) = await AdaptorQuery.ReadPage<TValue>(HttpClientHelper, url);
                return new DataResult { Result = records, Count = count };
            }
            finally
            {
                await IsLoadingChanged.InvokeAsync(false);
            }
        }

        /// <summary>The filter object's set values as name=value pairs; a list gives one pair per item.</summary>
        private static IEnumerable<string> Values(object parameters)
        {
            if (parameters == null)
            {
                yield break;
            }
            foreach (var property in parameters.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(parameters);
                var items = value is IEnumerable list && value is not string ? list.Cast<object>() : new[] { value };
                foreach (var item in items.Where(i => i != null))
                {
                    string text = item switch
                    {
                        DateTime date => date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                        DateTimeOffset date => date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
                        _ => item.ToString(),
                    };
                    if (!string.IsNullOrEmpty(text))
                    {
                        yield return Uri.EscapeDataString(property.Name) + "=" + Uri.EscapeDataString(text);
                    }
                }
            }
        }
    }
}
