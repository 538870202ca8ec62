// Stand-in for the Syncfusion package: chart enums and the setting tags of SfChart and SfAccumulationChart.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Charts
{
    public enum ValueType { Double, DateTime, Category, Logarithmic, DateTimeCategory }

    public enum LabelIntersectAction { None, Hide, Trim, Wrap, MultipleRows, Rotate45, Rotate90 }

    public enum ChartSeriesType { Line, Column, Area, Bar, StackingColumn, StackingBar, StackingArea, StackingLine, Spline, SplineArea, StepLine, Scatter, Bubble }

    public enum LegendPosition { Auto, Top, Left, Bottom, Right, Custom }

    public enum AccumulationLabelPosition { Inside, Outside }

    public enum ConnectorType { Line, Curve }

    /// <summary>A tag that only carries settings and child tags; it tells its chart to re-draw when set.</summary>
    public abstract class ChartSettingBase : ComponentBase
    {
        [CascadingParameter] internal IChartOwner Chart { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnParametersSet()
        {
            Register();
            Chart?.Redraw();
        }

        protected virtual void Register() { }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    /// <summary>What the setting and series tags see of their chart.</summary>
    public interface IChartOwner
    {
        void Redraw();
        void Set(object setting);
        void AddSeries(object series);
        void RemoveSeries(object series);
    }

    public class ChartArea : ChartSettingBase { }

    public class ChartAreaBorder : ChartSettingBase
    {
        [Parameter] public double Width { get; set; } = 1;
        [Parameter] public string Color { get; set; }
    }

    public class ChartPrimaryXAxis : ChartSettingBase
    {
        /// <summary>
        /// The axis tags reach the chart only through Set, and SfChart in this stub reads only
        /// LabelRotation, LabelIntersectAction, Minimum and Maximum from them, so Interval,
        /// LabelFormat and Title change nothing here, unlike the real axes, which space, format and
        /// caption their labels with them.
        /// </summary>
        [Parameter] public ValueType ValueType { get; set; }
        [Parameter] public double Interval { get; set; }
        [Parameter] public LabelIntersectAction LabelIntersectAction { get; set; }
        [Parameter] public double LabelRotation { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string LabelFormat { get; set; }
        protected override void Register() => Chart?.Set(this);
    }

    public class ChartPrimaryYAxis : ChartSettingBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public string LabelFormat { get; set; }
        [Parameter] public double? Minimum { get; set; }
        [Parameter] public double? Maximum { get; set; }
        protected override void Register() => Chart?.Set(this);
    }

    public class ChartAxisMajorGridLines : ChartSettingBase
    {
        [Parameter] public double Width { get; set; } = 1;
    }

    public class ChartAxisMajorTickLines : ChartSettingBase
    {
        [Parameter] public double Width { get; set; } = 1;
    }

    public class ChartSeriesCollection : ChartSettingBase { }

    /// <summary>
    /// ChartMarker never registers with its chart, so Visible has no effect here: this stub's
    /// SfChart puts a circle on every point of a non-column series either way.
    /// </summary>
    public class ChartMarker : ChartSettingBase
    {
        [Parameter] public bool Visible { get; set; }
    }

    /// <summary>
    /// ChartDataLabel never registers with its chart, so no data labels are drawn by this stub's
    /// SfChart even when Visible is true, unlike the real chart.
    /// </summary>
    public class ChartDataLabel : ChartSettingBase
    {
        [Parameter] public bool Visible { get; set; }
    }

    public class ChartDataLabelFont : ChartSettingBase
    {
        [Parameter] public string Color { get; set; }
        [Parameter] public string FontWeight { get; set; }
        [Parameter] public string Size { get; set; }
    }

    public class ChartLegendSettings : ChartSettingBase
    {
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool EnableHighlight { get; set; }
        [Parameter] public LegendPosition Position { get; set; }
        protected override void Register() => Chart?.Set(this);
    }

    /// <summary>
    /// The tooltip tag never registers with its chart, so Enable, Header, Format and Shared change
    /// nothing; the points here always carry an SVG title hint, while the real chart shows its
    /// tooltip only when Enable is true.
    /// </summary>
    public class ChartTooltipSettings : ChartSettingBase
    {
        [Parameter] public bool Enable { get; set; }
        [Parameter] public string Header { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public bool Shared { get; set; }
    }

    /// <summary>A series of a chart: the points are the XName and YName fields of DataSource's items.</summary>
    public class ChartSeries : ChartSettingBase, IDisposable
    {
        [Parameter] public object DataSource { get; set; }
        [Parameter] public string XName { get; set; }
        [Parameter] public string YName { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public ChartSeriesType Type { get; set; }
        [Parameter] public double ColumnSpacing { get; set; }
        [Parameter] public double Width { get; set; } = 2;
        [Parameter] public string Fill { get; set; }
        [Parameter] public string TooltipMappingName { get; set; }
        [Parameter] public bool Visible { get; set; } = true;

        protected override void OnInitialized() => Chart?.AddSeries(this);

        internal IEnumerable<object> Items => (DataSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();

        public void Dispose() => Chart?.RemoveSeries(this);
    }

    public class AccumulationChartSeriesCollection : ChartSettingBase { }

    public class AccumulationChartSeries : ChartSettingBase, IDisposable
    {
        [Parameter] public object DataSource { get; set; }
        [Parameter] public string XName { get; set; }
        [Parameter] public string YName { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string Radius { get; set; } = "80%";
        [Parameter] public string InnerRadius { get; set; } = "0";
        [Parameter] public double StartAngle { get; set; }
        [Parameter] public bool Explode { get; set; }
        [Parameter] public double ExplodeIndex { get; set; }
        [Parameter] public string ExplodeOffset { get; set; } = "30%";
        [Parameter] public string[] Palettes { get; set; }
        [Parameter] public string PointColorMapping { get; set; }


        protected override void OnInitialized() => Chart?.AddSeries(this);

        internal IEnumerable<object> Items => (DataSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();

        public void Dispose() => Chart?.RemoveSeries(this);
    }

    public class AccumulationDataLabelSettings : ChartSettingBase
    {
        [Parameter] public bool Visible { get; set; }
        /// <summary>The field shown as the label (the y value when unset).</summary>
        [Parameter] public string Name { get; set; }
        [Parameter] public AccumulationLabelPosition Position { get; set; }

        protected override void Register() => Chart?.Set(this);
    }

    public class AccumulationChartDataLabelFont : ChartDataLabelFont { }

    /// <summary>
    /// The connector tag never registers with its chart, so no connector lines are drawn here,
    /// while the real accumulation chart joins Outside labels to their slices with them.
    /// </summary>
    public class AccumulationChartConnector : ChartSettingBase
    {
        [Parameter] public string Length { get; set; }
        [Parameter] public ConnectorType Type { get; set; }
    }

    public class AccumulationChartLegendSettings : ChartSettingBase
    {
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public LegendPosition Position { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        protected override void Register() => Chart?.Set(this);
    }

    public class AccumulationChartTooltipSettings : ChartSettingBase
    {
        [Parameter] public bool Enable { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public string Header { get; set; }
    }
}
