// Stand-in for the Syncfusion package: SfChart (columns, bars, lines, areas) and SfAccumulationChart (pie, doughnut) drawn as SVG.
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>The frame both charts share: title, the child tags, and a drawing re-drawn when they change.</summary>
    public abstract class ChartBase : SfStandInComponent, IChartOwner
    {
        protected static readonly string[] DefaultPalette = { "#00bdae", "#404041", "#357cd2", "#e56590", "#f8b883", "#70ad47", "#dd8abd", "#7f84e8", "#7bb4eb", "#ea7a57" };

        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "300px";
        [Parameter] public string Background { get; set; }
        [Parameter] public string[] Palettes { get; set; }
        [Parameter] public Theme Theme { get; set; }
        /// <summary>
        /// Theme and EnableAnimation are never read in this stub, so nothing animates and the
        /// colours come only from Palettes or the default list, while the real chart animates its
        /// series when EnableAnimation is true and styles itself by Theme.
        /// </summary>
        [Parameter] public bool EnableAnimation { get; set; }

        protected readonly Dictionary<Type, object> Settings = new Dictionary<Type, object>();
        protected readonly List<object> SeriesList = new List<object>();
        private RefreshableFragment drawing;

        public void Redraw() => drawing?.Update();

        public void Set(object setting) => Settings[setting.GetType()] = setting;

        public void AddSeries(object series)
        {
            if (!SeriesList.Contains(series)) SeriesList.Add(series);
            Redraw();
        }

        public void RemoveSeries(object series)
        {
            SeriesList.Remove(series);
            Redraw();
        }

        protected T Setting<T>() where T : class => Settings.TryGetValue(typeof(T), out var s) ? s as T : null;

        protected string Color(int index, string[] palette = null)
        {
            var colors = palette ?? Palettes;
            colors = colors != null && colors.Length > 0 ? colors : DefaultPalette;
            return colors[index % colors.Length];
        }

        protected static string N(double v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        protected static string Esc(string s) => System.Net.WebUtility.HtmlEncode(s ?? string.Empty);

        protected abstract void Draw(RenderTreeBuilder b);

        protected void RenderLegend(RenderTreeBuilder b, IEnumerable<(string Name, string Color)> entries)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-chart-legend");
            b.AddAttribute(2, "style", "display:flex;flex-wrap:wrap;gap:10px;justify-content:center;font-size:.85em;");
            foreach (var (name, color) in entries)
            {
                b.OpenElement(3, "span");
                b.AddAttribute(4, "class", "e-legend-item");
                b.OpenElement(5, "span");
                b.AddAttribute(6, "style", $"display:inline-block;width:10px;height:10px;margin-right:4px;background:{color};");
                b.CloseElement();
                b.AddContent(7, name);
                b.CloseElement();
            }
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-chart e-control", $"width:{Width};" + (string.IsNullOrEmpty(Background) ? "" : $"background:{Background};"));
            if (!string.IsNullOrEmpty(Title))
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-chart-title");
                b.AddAttribute(12, "style", "text-align:center;font-weight:bold;");
                b.AddContent(13, Title);
                b.CloseElement();
            }
            b.OpenComponent<CascadingValue<IChartOwner>>(20);
            b.AddAttribute(21, "Value", (IChartOwner)this);
            b.AddAttribute(22, "IsFixed", true);
            b.AddAttribute(23, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenComponent<RefreshableFragment>(30);
            b.AddAttribute(31, "Content", (RenderFragment)Draw);
            b.AddComponentReferenceCapture(32, r => drawing = (RefreshableFragment)r);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class SfChart : ChartBase
    {
        private const double W = 600, H = 300, Left = 55, Right = 10, Top = 15, Bottom = 45;

        private static bool Stacking(ChartSeriesType t) => t == ChartSeriesType.StackingColumn || t == ChartSeriesType.StackingBar || t == ChartSeriesType.StackingArea || t == ChartSeriesType.StackingLine;

        private static bool Columnar(ChartSeriesType t) => t == ChartSeriesType.Column || t == ChartSeriesType.Bar || t == ChartSeriesType.StackingColumn || t == ChartSeriesType.StackingBar;

        protected override void Draw(RenderTreeBuilder b)
        {
            var series = SeriesList.OfType<ChartSeries>().Where(s => s.Visible).ToList();
            // Every XName value becomes a text category, in the order first seen, whatever the x
            // axis ValueType says, so numbers and dates are spaced evenly and never by their value
            // as on the real Double, DateTime or Logarithmic axes.
            var categories = new List<string>();
            foreach (var s in series)
            {
                foreach (var item in s.Items)
                {
                    var x = FieldReader.Text(item, s.XName);
                    if (!categories.Contains(x)) categories.Add(x);
                }
            }
            double Value(ChartSeries s, string category)
                => s.Items.Where(i => FieldReader.Text(i, s.XName) == category).Sum(i => FieldReader.ToDouble(FieldReader.Get(i, s.YName)));

            var min = 0d;
            var max = 0d;
            foreach (var c in categories)
            {
                var pos = series.Where(s => Stacking(s.Type)).Select(s => Value(s, c)).Where(v => v > 0).Sum();
                var neg = series.Where(s => Stacking(s.Type)).Select(s => Value(s, c)).Where(v => v < 0).Sum();
                max = Math.Max(max, pos);
                min = Math.Min(min, neg);
                foreach (var s in series.Where(s => !Stacking(s.Type)))
                {
                    var v = Value(s, c);
                    max = Math.Max(max, v);
                    min = Math.Min(min, v);
                }
            }
            var yAxis = Setting<ChartPrimaryYAxis>();
            if (yAxis?.Minimum != null) min = yAxis.Minimum.Value;
            if (yAxis?.Maximum != null) max = yAxis.Maximum.Value;
            if (max <= min) max = min + 1;
            var step = NiceStep((max - min) / 5);
            min = Math.Floor(min / step) * step;
            max = Math.Ceiling(max / step) * step;
            var plotW = W - Left - Right;
            var plotH = H - Top - Bottom;
            double Y(double v) => Top + plotH - (v - min) / (max - min) * plotH;
            var band = categories.Count == 0 ? plotW : plotW / categories.Count;
            double X(int index) => Left + band * index + band / 2;

            var svg = new StringBuilder();
            svg.Append($"<svg viewBox=\"0 0 {N(W)} {N(H)}\" style=\"width:100%;height:{Height};\" role=\"img\" preserveAspectRatio=\"none\">");
            for (var v = min; v <= max + step / 2; v += step)
            {
                svg.Append($"<line x1=\"{N(Left)}\" x2=\"{N(W - Right)}\" y1=\"{N(Y(v))}\" y2=\"{N(Y(v))}\" stroke=\"#e0e0e0\"/>");
                svg.Append($"<text x=\"{N(Left - 4)}\" y=\"{N(Y(v) + 4)}\" font-size=\"10\" text-anchor=\"end\">{Esc(N(v))}</text>");
            }
            var xAxis = Setting<ChartPrimaryXAxis>();
            var rotate = xAxis != null && (xAxis.LabelRotation != 0 || xAxis.LabelIntersectAction == LabelIntersectAction.Rotate45) ? (xAxis.LabelRotation != 0 ? xAxis.LabelRotation : -45) : 0;
            for (var i = 0; i < categories.Count; i++)
            {
                var lx = X(i);
                var ly = H - Bottom + 14;
                svg.Append($"<text x=\"{N(lx)}\" y=\"{N(ly)}\" font-size=\"10\" text-anchor=\"{(rotate != 0 ? "end" : "middle")}\"" + (rotate != 0 ? $" transform=\"rotate({N(rotate)} {N(lx)} {N(ly)})\"" : "") + $">{Esc(categories[i])}</text>");
            }
            svg.Append($"<line x1=\"{N(Left)}\" x2=\"{N(W - Right)}\" y1=\"{N(Y(Math.Max(min, 0)))}\" y2=\"{N(Y(Math.Max(min, 0)))}\" stroke=\"#999\"/>");

            var columnSeries = series.Where(s => Columnar(s.Type) && !Stacking(s.Type)).ToList();
            var hasStack = series.Any(s => Columnar(s.Type) && Stacking(s.Type));
            var slots = columnSeries.Count + (hasStack ? 1 : 0);
            var posStack = new double[categories.Count];
            var negStack = new double[categories.Count];
            for (var si = 0; si < series.Count; si++)
            {
                var s = series[si];
                var color = string.IsNullOrEmpty(s.Fill) ? Color(si) : s.Fill;
                // Bar and StackingBar take this branch too and come out as upright columns, while
                // the real Bar types run horizontally from the y axis.
                if (Columnar(s.Type))
                {
                    var spacing = Math.Clamp(s.ColumnSpacing, 0, 0.9);
                    var group = band * 0.8;
                    var slot = Stacking(s.Type) ? columnSeries.Count : columnSeries.IndexOf(s);
                    var width = group / Math.Max(1, slots);
                    for (var i = 0; i < categories.Count; i++)
                    {
                        var v = Value(s, categories[i]);
                        double from = 0, to = v;
                        if (Stacking(s.Type))
                        {
                            if (v >= 0) { from = posStack[i]; to = posStack[i] += v; }
                            else { from = negStack[i]; to = negStack[i] += v; }
                        }
                        var x0 = Left + band * i + (band - group) / 2 + slot * width + width * spacing / 2;
                        var top = Math.Min(Y(from), Y(to));
                        var height = Math.Abs(Y(from) - Y(to));
                        svg.Append($"<rect x=\"{N(x0)}\" y=\"{N(top)}\" width=\"{N(width * (1 - spacing))}\" height=\"{N(height)}\" fill=\"{color}\"><title>{Esc(s.Name)} {Esc(categories[i])}: {Esc(N(v))}</title></rect>");
                    }
                }
                else
                {
                    // Spline and SplineArea are joined with straight segments here, and
                    // StackingArea and StackingLine are drawn with their own values, not stacked,
                    // though their stacked sums still widen the axis range; the real chart curves
                    // the spline types and stacks these series.
                    var points = new List<string>();
                    for (var i = 0; i < categories.Count; i++)
                    {
                        points.Add($"{N(X(i))},{N(Y(Value(s, categories[i])))}");
                    }
                    if (s.Type == ChartSeriesType.Area || s.Type == ChartSeriesType.SplineArea || s.Type == ChartSeriesType.StackingArea)
                    {
                        if (categories.Count > 0)
                        {
                            svg.Append($"<polygon points=\"{N(X(0))},{N(Y(Math.Max(min, 0)))} {string.Join(" ", points)} {N(X(categories.Count - 1))},{N(Y(Math.Max(min, 0)))}\" fill=\"{color}\" fill-opacity=\"0.5\"/>");
                        }
                    }
                    else if (s.Type != ChartSeriesType.Scatter && s.Type != ChartSeriesType.Bubble)
                    {
                        svg.Append($"<polyline points=\"{string.Join(" ", points)}\" fill=\"none\" stroke=\"{color}\" stroke-width=\"{N(s.Width)}\"/>");
                    }
                    for (var i = 0; i < categories.Count; i++)
                    {
                        // Every Bubble point gets the same radius of 3 here, while the real chart
                        // sizes each bubble from its data.
                        svg.Append($"<circle cx=\"{N(X(i))}\" cy=\"{N(Y(Value(s, categories[i])))}\" r=\"3\" fill=\"{color}\"><title>{Esc(s.Name)} {Esc(categories[i])}: {Esc(N(Value(s, categories[i])))}</title></circle>");
                    }
                }
            }
            svg.Append("</svg>");
            b.AddMarkupContent(0, svg.ToString());
            var legend = Setting<ChartLegendSettings>();
            if ((legend == null || legend.Visible) && series.Count > 0)
            {
                b.OpenRegion(1);
                RenderLegend(b, series.Select((s, i) => (s.Name ?? s.YName, string.IsNullOrEmpty(s.Fill) ? Color(i) : s.Fill)));
                b.CloseRegion();
            }
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0 || double.IsNaN(raw)) return 1;
            var magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            var residual = raw / magnitude;
            return (residual > 5 ? 10 : residual > 2 ? 5 : residual > 1 ? 2 : 1) * magnitude;
        }
    }

    public class SfAccumulationChart : ChartBase
    {
        [Parameter] public bool EnableBorderOnMouseMove { get; set; } = true;

        private static double Percent(string value, double whole, double fallback)
        {
            if (string.IsNullOrWhiteSpace(value)) return fallback;
            var text = value.Trim();
            if (text.EndsWith('%') && double.TryParse(text.TrimEnd('%'), NumberStyles.Any, CultureInfo.InvariantCulture, out var p)) return whole * p / 100;
            return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : fallback;
        }

        protected override void Draw(RenderTreeBuilder b)
        {
            var series = SeriesList.OfType<AccumulationChartSeries>().FirstOrDefault();
            if (series == null) return;
            var points = series.Items.Select(i => (X: FieldReader.Text(i, series.XName), Y: FieldReader.ToDouble(FieldReader.Get(i, series.YName)), Item: i))
                .Where(p => p.Y > 0).ToList();
            var total = points.Sum(p => p.Y);
            const double size = 300, cx = 150, cy = 150;
            var radius = Percent(series.Radius, 120, 120);
            var inner = Percent(series.InnerRadius, radius, 0);
            var label = Setting<AccumulationDataLabelSettings>();
            var svg = new StringBuilder();
            svg.Append($"<svg viewBox=\"0 0 {N(size)} {N(size)}\" style=\"width:100%;height:{Height};\" role=\"img\">");
            var angle = (series.StartAngle - 90) * Math.PI / 180;
            for (var i = 0; i < points.Count; i++)
            {
                var (x, y, item) = points[i];
                var sweep = total == 0 ? 0 : y / total * 2 * Math.PI;
                var color = Color(i, series.Palettes);
                var mid = angle + sweep / 2;
                var offset = series.Explode && (int)series.ExplodeIndex == i ? Percent(series.ExplodeOffset, radius, 0) / 3 : 0;
                var ox = cx + Math.Cos(mid) * offset;
                var oy = cy + Math.Sin(mid) * offset;
                string Pt(double r, double a) => $"{N(ox + Math.Cos(a) * r)} {N(oy + Math.Sin(a) * r)}";
                var large = sweep > Math.PI ? 1 : 0;
                string path;
                if (points.Count == 1)
                {
                    path = $"M {Pt(radius, 0)} A {N(radius)} {N(radius)} 0 1 1 {Pt(radius, Math.PI)} A {N(radius)} {N(radius)} 0 1 1 {Pt(radius, 2 * Math.PI - 0.0001)} Z";
                }
                else if (inner > 0)
                {
                    path = $"M {Pt(radius, angle)} A {N(radius)} {N(radius)} 0 {large} 1 {Pt(radius, angle + sweep)} L {Pt(inner, angle + sweep)} A {N(inner)} {N(inner)} 0 {large} 0 {Pt(inner, angle)} Z";
                }
                else
                {
                    path = $"M {N(ox)} {N(oy)} L {Pt(radius, angle)} A {N(radius)} {N(radius)} 0 {large} 1 {Pt(radius, angle + sweep)} Z";
                }
                svg.Append($"<path d=\"{path}\" fill=\"{color}\" stroke=\"#fff\"><title>{Esc(x)}: {Esc(N(y))}</title></path>");
                if (label != null && label.Visible)
                {
                    var text = string.IsNullOrEmpty(label.Name) ? N(y) : FieldReader.Text(item, label.Name);
                    var r = label.Position == AccumulationLabelPosition.Outside ? radius + 12 : (radius + inner) / 2;
                    svg.Append($"<text x=\"{N(ox + Math.Cos(mid) * r)}\" y=\"{N(oy + Math.Sin(mid) * r)}\" font-size=\"10\" text-anchor=\"middle\">{Esc(text)}</text>");
                }
                angle += sweep;
            }
            svg.Append("</svg>");
            b.AddMarkupContent(0, svg.ToString());
            var legend = Setting<AccumulationChartLegendSettings>();
            if (legend == null || legend.Visible)
            {
                b.OpenRegion(1);
                RenderLegend(b, points.Select((p, i) => (p.X, Color(i, series.Palettes))));
                b.CloseRegion();
            }
        }
    }
}
