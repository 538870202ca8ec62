// Stand-in for the Syncfusion package (Syncfusion.Blazor.Data): what a data-bound component asks its data for.
using System.Collections;

namespace Syncfusion.Blazor.Data
{
    public class DataManagerRequest
    {
        public int Skip { get; set; }

        /// <summary>How many records to return; 0 returns all.</summary>
        public int Take { get; set; }

        public bool RequiresCounts { get; set; }

        public List<Sort> Sorted { get; set; }

        public List<WhereFilter> Where { get; set; }

        public List<SearchFilter> Search { get; set; }

        public List<string> Select { get; set; }

        public IDictionary<string, object> Params { get; set; }
    }

    /// <summary>The computed summaries of a column, as formatted text.</summary>
    public class AggregateResult
    {
        public string Sum { get; set; }
        public string Count { get; set; }
        public string Custom { get; set; }
    }

    /// <summary>A page of records with the count of all records that match.</summary>
    public class DataResult
    {
        public IEnumerable Result { get; set; }

        public int Count { get; set; }
    }
}
