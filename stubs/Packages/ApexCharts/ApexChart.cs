// Stand-in for the ApexCharts package's ApexChart component: the frame its series draw in.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ApexCharts
{
    /// <summary>
    /// A box of the given width and height; each series inside draws itself there as SVG and reads
    /// the chart's Options.
    /// </summary>
    public class ApexChart<TItem> : ComponentBase
    {
        [Parameter]
        public ApexChartOptions<TItem> Options { get; set; }

        [Parameter]
        public string Width { get; set; }

        [Parameter]
        public string Height { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "apex-chart");
            builder.AddAttribute(2, "style", $"width:{Width ?? "100%"};height:{Height ?? "auto"};");
            builder.OpenComponent<CascadingValue<ApexChart<TItem>>>(3);
            builder.AddAttribute(4, "Value", this);
            builder.AddAttribute(5, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
