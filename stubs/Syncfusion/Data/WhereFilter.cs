// Stand-in for the Syncfusion package (Syncfusion.Blazor.Data): one filter condition, or a group of them.
namespace Syncfusion.Blazor.Data
{
    public class WhereFilter
    {
        public string Field { get; set; }

        /// <summary>The comparison by name: equal, notequal, contains, startswith, endswith, lessthan, greaterthan, ...</summary>
        public string Operator { get; set; }

        public object value { get; set; }

        /// <summary>"and" or "or": how the predicates of a group combine.</summary>
        public string Condition { get; set; }

        public bool IgnoreCase { get; set; }

        public bool IgnoreAccent { get; set; }

        public bool IsComplex { get; set; }

        public List<WhereFilter> predicates { get; set; }

        public static WhereFilter And(List<WhereFilter> predicates) => Group("and", predicates);

        public static WhereFilter Or(List<WhereFilter> predicates) => Group("or", predicates);

        private static WhereFilter Group(string condition, List<WhereFilter> predicates)
        {
            return new WhereFilter { Condition = condition, IsComplex = true, predicates = predicates ?? new List<WhereFilter>() };
        }
    }

    public class Sort
    {
        public string Name { get; set; }

        /// <summary>"ascending" or "descending".</summary>
        public string Direction { get; set; }
    }

    public class SearchFilter
    {
        public List<string> Fields { get; set; }
        public string Key { get; set; }
        public string Operator { get; set; }
        public bool IgnoreCase { get; set; }
    }
}
