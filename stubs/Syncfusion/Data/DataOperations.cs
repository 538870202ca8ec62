// Stand-in for the Syncfusion package (Syncfusion.Blazor.Data): filters, searches, sorts and pages records in memory.
using System.Collections;
using System.Globalization;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Data
{
    /// <summary>
    /// Runs in-memory data requests: Execute keeps only records that match every where filter, then
    /// those that match each search filter, then sorts them, counts the full result, and only after
    /// that skips and takes the page. Matches handles nested groups by recursing with "and" or
    /// "or", and Compare maps operator names to null, text, list and ordered checks, converting the
    /// filter value to the field's type first. ValueComparer gives the one ordering used by both
    /// sorting and range operators: nulls first, numbers compared as decimals, same-type
    /// comparables by their own comparison, anything else by case-insensitive current-culture text.
    /// </summary>
    public static class DataOperations
    {
        /// <summary>Runs a whole request over in-memory records: where, search, sort, then skip and take.</summary>
        public static DataResult Execute(IEnumerable source, DataManagerRequest request)
        {
            var items = (source ?? Array.Empty<object>()).Cast<object>();
            if (request != null)
            {
                items = PerformFiltering(items, request.Where, "and");
                items = PerformSearching(items, request.Search);
                items = PerformSorting(items, request.Sorted);
            }
            var all = items.ToList();
            IEnumerable<object> page = all;
            if (request != null && request.Skip > 0)
            {
                page = PerformSkip(page, request.Skip);
            }
            if (request != null && request.Take > 0)
            {
                page = PerformTake(page, request.Take);
            }
            return new DataResult { Result = page.ToList(), Count = all.Count };
        }

        public static IEnumerable<T> PerformFiltering<T>(IEnumerable<T> dataSource, List<WhereFilter> whereFilter, string condition)
        {
            if (dataSource == null || whereFilter == null || whereFilter.Count == 0)
            {
                return dataSource;
            }
            bool any = string.Equals(condition, "or", StringComparison.OrdinalIgnoreCase);
            return dataSource.Where(item => any ? whereFilter.Any(f => Matches(item, f)) : whereFilter.All(f => Matches(item, f))).ToList();
        }

        public static IEnumerable<T> PerformSearching<T>(IEnumerable<T> dataSource, List<SearchFilter> searchFilter)
        {
            if (dataSource == null || searchFilter == null || searchFilter.Count == 0)
            {
                return dataSource;
            }
            var result = dataSource;
            foreach (var search in searchFilter.Where(s => !string.IsNullOrEmpty(s.Key)))
            {
                result = result.Where(item => SearchFields(item, search).Any(field =>
                    Compare(FieldReader.Get(item, field), search.Operator ?? "contains", search.Key, search.IgnoreCase))).ToList();
            }
            return result;
        }

        public static IEnumerable<T> PerformSorting<T>(IEnumerable<T> dataSource, List<Sort> sortedColumns)
        {
            if (dataSource == null || sortedColumns == null || sortedColumns.Count == 0)
            {
                return dataSource;
            }
            IOrderedEnumerable<T> ordered = null;
            foreach (var sort in sortedColumns)
            {
                bool descending = string.Equals(sort.Direction, "descending", StringComparison.OrdinalIgnoreCase);
                Func<T, object> key = item => FieldReader.Get(item, sort.Name);
                if (ordered == null)
                {
                    ordered = descending ? dataSource.OrderByDescending(key, ValueComparer.Instance) : dataSource.OrderBy(key, ValueComparer.Instance);
                }
                else
                {
                    ordered = descending ? ordered.ThenByDescending(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance);
                }
            }
            return ordered.ToList();
        }

        public static IEnumerable<T> PerformSkip<T>(IEnumerable<T> dataSource, int skip) => dataSource?.Skip(skip);

        public static IEnumerable<T> PerformTake<T>(IEnumerable<T> dataSource, int take) => dataSource?.Take(take);

        /// <summary>Whether an item satisfies a filter (a single condition or a group).</summary>
        public static bool Matches(object item, WhereFilter filter)
        {
            if (filter == null)
            {
                return true;
            }
            if (filter.IsComplex || (filter.predicates != null && filter.predicates.Count > 0 && string.IsNullOrEmpty(filter.Field)))
            {
                var parts = filter.predicates ?? new List<WhereFilter>();
                if (parts.Count == 0)
                {
                    return true;
                }
                return string.Equals(filter.Condition, "or", StringComparison.OrdinalIgnoreCase)
                    ? parts.Any(p => Matches(item, p))
                    : parts.All(p => Matches(item, p));
            }
            return Compare(FieldReader.Get(item, filter.Field), filter.Operator, filter.value, filter.IgnoreCase);
        }

        /// <summary>Compares a field's value with a filter value by the named operator.</summary>
        public static bool Compare(object actual, string op, object expected, bool ignoreCase)
        {
            op = (op ?? "equal").Trim().ToLowerInvariant();
            switch (op)
            {
                case "isnull": return actual == null;
                case "isnotnull": return actual != null;
                case "isempty": return string.IsNullOrEmpty(Text(actual));
                case "isnotempty": return !string.IsNullOrEmpty(Text(actual));
            }
            if (expected is IEnumerable list && expected is not string && (op == "in" || op == "notin"))
            {
                bool found = list.Cast<object>().Any(v => Equal(actual, v, ignoreCase));
                return op == "in" ? found : !found;
            }
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            switch (op)
            {
                case "equal":
                case "equals":
                case "eq":
                    return Equal(actual, expected, ignoreCase);
                case "notequal":
                case "ne":
                    return !Equal(actual, expected, ignoreCase);
                case "contains":
                case "like":
                    return actual != null && Text(actual).IndexOf(Text(expected), comparison) >= 0;
                case "doesnotcontain":
                    return actual == null || Text(actual).IndexOf(Text(expected), comparison) < 0;
                case "startswith":
                    return actual != null && Text(actual).StartsWith(Text(expected), comparison);
                case "endswith":
                    return actual != null && Text(actual).EndsWith(Text(expected), comparison);
                case "lessthan":
                case "lt":
                    return actual != null && ValueComparer.Instance.Compare(actual, Convert(expected, actual)) < 0;
                case "lessthanorequal":
                case "le":
                    return actual != null && ValueComparer.Instance.Compare(actual, Convert(expected, actual)) <= 0;
                case "greaterthan":
                case "gt":
                    return actual != null && ValueComparer.Instance.Compare(actual, Convert(expected, actual)) > 0;
                case "greaterthanorequal":
                case "ge":
                    return actual != null && ValueComparer.Instance.Compare(actual, Convert(expected, actual)) >= 0;
                default:
                    return Equal(actual, expected, ignoreCase);
            }
        }

        private static IEnumerable<string> SearchFields(object item, SearchFilter search)
        {
            if (search.Fields != null && search.Fields.Count > 0)
            {
                return search.Fields;
            }
            return item?.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name) ?? Enumerable.Empty<string>();
        }

        private static bool Equal(object actual, object expected, bool ignoreCase)
        {
            if (actual == null || expected == null)
            {
                return actual == null && (expected == null || Text(expected).Length == 0);
            }
            if (actual is string || expected is string)
            {
                var converted = Convert(expected, actual);
                if (converted != null && converted is not string)
                {
                    return FieldReader.SameValue(actual, converted);
                }
                return string.Equals(Text(actual), Text(expected), ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            if ((actual is DateTime || actual is DateTimeOffset || actual is DateOnly) && Convert(expected, actual) is object date)
            {
                return ValueComparer.Instance.Compare(actual, date) == 0;
            }
            return FieldReader.SameValue(actual, Convert(expected, actual) ?? expected);
        }

        private static object Convert(object value, object like)
        {
            if (value == null || like == null)
            {
                return value;
            }
            if (value is System.Text.Json.JsonElement json)
            {
                value = json.ValueKind == System.Text.Json.JsonValueKind.Number ? json.GetDecimal() : (object)json.ToString();
            }
            var type = like.GetType();
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            return FieldReader.ConvertTo(value, type);
        }

        private static string Text(object value)
        {
            return value == null ? string.Empty : System.Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Orders field values: nulls first, numbers by value, the rest by their own comparison or text.</summary>
    internal sealed class ValueComparer : IComparer<object>
    {
        public static readonly ValueComparer Instance = new ValueComparer();

        public int Compare(object x, object y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }
            if (FieldReader.IsNumber(x) && FieldReader.IsNumber(y))
            {
                return System.Convert.ToDecimal(x, CultureInfo.InvariantCulture).CompareTo(System.Convert.ToDecimal(y, CultureInfo.InvariantCulture));
            }
            if (x.GetType() == y.GetType() && x is IComparable comparable)
            {
                return comparable.CompareTo(y);
            }
            return string.Compare(System.Convert.ToString(x, CultureInfo.CurrentCulture), System.Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
