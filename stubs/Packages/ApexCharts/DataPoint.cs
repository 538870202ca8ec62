// Stand-in for the ApexCharts package's DataPoint: one plotted point of a series.
namespace ApexCharts
{
    public class DataPoint<TItem>
    {
        public object X { get; set; }
        public decimal? Y { get; set; }
        public IEnumerable<TItem> Items { get; set; }
    }

    public enum SeriesType
    {
        Donut
    }
}
