// Stand-in for the ApexCharts package's ApexPointSeries component: groups its items into points and draws them as an SVG donut.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ApexCharts
{
    /// <summary>
    /// Groups Items by XValue, sums each group with YAggregate, orders the points and draws them
    /// as a donut with a legend. The donut's hole shows the total when the chart's options ask
    /// for it.
    /// </summary>
    public class ApexPointSeries<TItem> : ComponentBase
    {
        [CascadingParameter]
        public ApexChart<TItem> Chart { get; set; }

        [Parameter]
        public IEnumerable<TItem> Items { get; set; }

        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public SeriesType SeriesType { get; set; }

        [Parameter]
        public Func<TItem, object> XValue { get; set; }

        [Parameter]
        public Func<IEnumerable<TItem>, decimal?> YAggregate { get; set; }

        [Parameter]
        public Func<DataPoint<TItem>, object> OrderByDescending { get; set; }

        [Parameter]
        public bool ShowDataLabels { get; set; }

        private static readonly string[] Colors =
        {
            "#008FFB", "#00E396", "#FEB019", "#FF4560", "#775DD0", "#3F51B5", "#03A9F4", "#4CAF50", "#F9CE1D", "#FF9800"
        };

        // Drawing area: the donut on the left, the legend on the right.
        private const double CenterX = 100, CenterY = 100, Outer = 90, Inner = 55;

        private List<DataPoint<TItem>> Points()
        {
            var points = (Items ?? Enumerable.Empty<TItem>())
                .GroupBy(item => XValue(item))
                .Select(group => new DataPoint<TItem> { X = group.Key, Y = YAggregate(group), Items = group.ToList() })
                .ToList();
            if (OrderByDescending != null)
            {
                points = points.OrderByDescending(OrderByDescending).ToList();
            }
            return points;
        }

        /// <summary>
        /// Unlike the package, where a series hands its data to the enclosing ApexChart and the
        /// ApexCharts script draws it in the chart type SeriesType names, this stub draws its own
        /// SVG and always as a donut, because SeriesType is never read.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var points = Points();
            var values = points.Select(p => Math.Max(0, (double)(p.Y ?? 0))).ToList();
            var total = values.Sum();
            var legendHeight = 20 * points.Count + 10;

            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(2, "viewBox", $"0 0 360 {Num(Math.Max(200, legendHeight))}");
            builder.AddAttribute(3, "width", "100%");
            builder.AddAttribute(4, "height", "100%");
            builder.AddAttribute(5, "role", "img");
            builder.AddAttribute(6, "aria-label", Name);

            builder.OpenElement(7, "title");
            builder.AddContent(8, Name);
            builder.CloseElement();

            var start = -Math.PI / 2;
            for (var i = 0; i < points.Count; i++)
            {
                var color = Colors[i % Colors.Length];
                var share = total > 0 ? values[i] / total : 0;
                builder.OpenRegion(9);
                if (share >= 0.99999)
                {
                    // A slice that is the whole ring cannot be drawn as one arc.
                    builder.OpenElement(0, "circle");
                    builder.AddAttribute(1, "cx", Num(CenterX));
                    builder.AddAttribute(2, "cy", Num(CenterY));
                    builder.AddAttribute(3, "r", Num((Outer + Inner) / 2));
                    builder.AddAttribute(4, "fill", "none");
                    builder.AddAttribute(5, "stroke", color);
                    builder.AddAttribute(6, "stroke-width", Num(Outer - Inner));
                    builder.CloseElement();
                }
                else if (share > 0)
                {
                    var end = start + share * 2 * Math.PI;
                    builder.OpenElement(7, "path");
                    builder.AddAttribute(8, "d", Slice(start, end));
                    builder.AddAttribute(9, "fill", color);
                    builder.OpenElement(10, "title");
                    builder.AddContent(11, $"{points[i].X}: {Num(values[i])}");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                if (ShowDataLabels && share > 0)
                {
                    var middle = start + share * Math.PI;
                    var radius = (Outer + Inner) / 2;
                    builder.OpenElement(12, "text");
                    builder.AddAttribute(13, "x", Num(CenterX + radius * Math.Cos(middle)));
                    builder.AddAttribute(14, "y", Num(CenterY + radius * Math.Sin(middle)));
                    builder.AddAttribute(15, "text-anchor", "middle");
                    builder.AddAttribute(16, "dominant-baseline", "middle");
                    builder.AddAttribute(17, "font-size", "11");
                    builder.AddAttribute(18, "fill", "#fff");
                    builder.AddContent(19, (share * 100).ToString("0.#", CultureInfo.InvariantCulture) + "%");
                    builder.CloseElement();
                }
                start += share * 2 * Math.PI;

                // Legend entry: colour, label and value.
                var y = 15 + 20 * i;
                builder.OpenElement(20, "rect");
                builder.AddAttribute(21, "x", "205");
                builder.AddAttribute(22, "y", Num(y - 6));
                builder.AddAttribute(23, "width", "12");
                builder.AddAttribute(24, "height", "12");
                builder.AddAttribute(25, "fill", color);
                builder.CloseElement();
                builder.OpenElement(26, "text");
                builder.AddAttribute(27, "x", "222");
                builder.AddAttribute(28, "y", Num(y));
                builder.AddAttribute(29, "dominant-baseline", "middle");
                builder.AddAttribute(30, "font-size", "12");
                builder.AddContent(31, $"{points[i].X} ({Num(values[i])})");
                builder.CloseElement();
                builder.CloseRegion();
            }

            var totalLabel = Chart?.Options?.PlotOptions?.Pie?.Donut?.Labels?.Total;
            if (totalLabel != null)
            {
                builder.OpenElement(40, "text");
                builder.AddAttribute(41, "x", Num(CenterX));
                builder.AddAttribute(42, "y", Num(CenterY - 10));
                builder.AddAttribute(43, "text-anchor", "middle");
                builder.AddAttribute(44, "font-size", "12");
                builder.AddContent(45, totalLabel.Label);
                builder.CloseElement();
                builder.OpenElement(46, "text");
                builder.AddAttribute(47, "x", Num(CenterX));
                builder.AddAttribute(48, "y", Num(CenterY + 12));
                builder.AddAttribute(49, "text-anchor", "middle");
                builder.AddAttribute(50, "style", $"font-size:{totalLabel.FontSize ?? "16px"};font-weight:{totalLabel.FontWeight ?? "400"};");
                builder.AddAttribute(51, "fill", totalLabel.Color ?? "#373d3f");
                builder.AddContent(52, Num(total));
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        private static string Slice(double start, double end)
        {
            var large = end - start > Math.PI ? 1 : 0;
            return $"M {Num(CenterX + Outer * Math.Cos(start))} {Num(CenterY + Outer * Math.Sin(start))} " +
                   $"A {Num(Outer)} {Num(Outer)} 0 {large} 1 {Num(CenterX + Outer * Math.Cos(end))} {Num(CenterY + Outer * Math.Sin(end))} " +
                   $"L {Num(CenterX + Inner * Math.Cos(end))} {Num(CenterY + Inner * Math.Sin(end))} " +
                   $"A {Num(Inner)} {Num(Inner)} 0 {large} 0 {Num(CenterX + Inner * Math.Cos(start))} {Num(CenterY + Inner * Math.Sin(start))} Z";
        }

        private static string Num(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
