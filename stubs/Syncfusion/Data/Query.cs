// Stand-in for the Syncfusion package (Syncfusion.Blazor.Data): a query that a data-bound component sends with its requests.
namespace Syncfusion.Blazor.Data
{
    /// <summary>
    /// Collects filters, searches, sorts, parameters, a field selection and paging limits through
    /// chained calls that each return the same instance, and ApplyTo then copies them onto a
    /// request. Filters and searches are appended to the request's own, sorts are used only when
    /// the request has none, parameters overwrite keys of the same name, and the take limit is set
    /// only where the request has none or a larger one.
    /// </summary>
    public class Query
    {
        public List<WhereFilter> WhereFilters { get; } = new List<WhereFilter>();

        public List<string> Selects { get; private set; }

        public List<Sort> Sorts { get; } = new List<Sort>();

        public List<SearchFilter> Searches { get; } = new List<SearchFilter>();

        public int? TakeCount { get; private set; }

        public int? SkipCount { get; private set; }

        public bool IsCountRequired { get; private set; }

        public IDictionary<string, object> Params { get; } = new Dictionary<string, object>();

        public Query Where(string fieldName, string @operator, object value, bool ignoreCase = false, bool ignoreAccent = false)
        {
            WhereFilters.Add(new WhereFilter { Field = fieldName, Operator = @operator, value = value, IgnoreCase = ignoreCase, IgnoreAccent = ignoreAccent });
            return this;
        }

        public Query Where(WhereFilter filter)
        {
            if (filter != null)
            {
                WhereFilters.Add(filter);
            }
            return this;
        }

        public Query Where(List<WhereFilter> predicates)
        {
            if (predicates != null)
            {
                WhereFilters.AddRange(predicates);
            }
            return this;
        }

        public Query Select(List<string> fieldNames)
        {
            Selects = fieldNames;
            return this;
        }

        public Query Take(int count)
        {
            TakeCount = count;
            return this;
        }

        public Query Skip(int count)
        {
            SkipCount = count;
            return this;
        }

        public Query RequiresCount()
        {
            IsCountRequired = true;
            return this;
        }

        public Query AddParams(string key, object value)
        {
            Params[key] = value;
            return this;
        }

        public Query Search(string searchKey, List<string> fieldNames, string @operator = "contains", bool ignoreCase = true)
        {
            Searches.Add(new SearchFilter { Key = searchKey, Fields = fieldNames, Operator = @operator, IgnoreCase = ignoreCase });
            return this;
        }

        public Query Sort(string fieldName, string direction = "ascending")
        {
            Sorts.Add(new Sort { Name = fieldName, Direction = direction });
            return this;
        }

        /// <summary>Adds this query's conditions, parameters and limits to a request.</summary>
        public DataManagerRequest ApplyTo(DataManagerRequest request)
        {
            request ??= new DataManagerRequest();
            if (WhereFilters.Count > 0)
            {
                request.Where = (request.Where ?? new List<WhereFilter>()).Concat(WhereFilters).ToList();
            }
            if (Searches.Count > 0)
            {
                request.Search = (request.Search ?? new List<SearchFilter>()).Concat(Searches).ToList();
            }
            if (Sorts.Count > 0 && (request.Sorted == null || request.Sorted.Count == 0))
            {
                request.Sorted = Sorts.ToList();
            }
            if (Params.Count > 0)
            {
                var merged = new Dictionary<string, object>(request.Params ?? new Dictionary<string, object>());
                foreach (var pair in Params)
                {
                    merged[pair.Key] = pair.Value;
                }
                request.Params = merged;
            }
            if (Selects != null)
            {
                request.Select = Selects;
            }
            if (SkipCount.HasValue)
            {
                request.Skip = SkipCount.Value;
            }
            if (TakeCount.HasValue && (request.Take == 0 || request.Take > TakeCount.Value))
            {
                request.Take = TakeCount.Value;
            }
            request.RequiresCounts |= IsCountRequired;
            return request;
        }
    }
}
