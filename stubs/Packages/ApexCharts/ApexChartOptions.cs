// Stand-in for the ApexCharts package's chart options, as far as the code sets them.
namespace ApexCharts
{
    public class ApexChartOptions<TItem>
    {
        public PlotOptions PlotOptions { get; set; }
    }

    public class PlotOptions
    {
        public PlotOptionsPie Pie { get; set; }
    }

    public class PlotOptionsPie
    {
        public PlotOptionsDonut Donut { get; set; }
    }

    public class PlotOptionsDonut
    {
        public DonutLabels Labels { get; set; }
    }

    public class DonutLabels
    {
        public DonutLabelTotal Total { get; set; }
    }

    /// <summary>The total shown in the donut's hole.</summary>
    public class DonutLabelTotal
    {
        public string Label { get; set; }
        public string Color { get; set; }
        public string FontSize { get; set; }
        public string FontWeight { get; set; }

        /// <summary>
        /// A JavaScript formatter for a browser-drawn chart. The SVG drawing runs no script: it
        /// always shows the sum of the plotted values.
        /// </summary>
        public string Formatter { get; set; }
    }
}
