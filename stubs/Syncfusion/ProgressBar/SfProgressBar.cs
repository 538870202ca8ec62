// Stand-in for the Syncfusion package: SfProgressBar, a linear or circular bar of Value between Minimum and Maximum.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.ProgressBar
{
    public enum ProgressType { Linear, Circular }

    public class ProgressValueEventArgs
    {
        public double Value { get; set; }
        public double Max { get; set; }
        public string Name { get; set; }
    }

    public class ProgressBarEvents : ComponentBase
    {
        [CascadingParameter] private SfProgressBar Bar { get; set; }
        [Parameter] public EventCallback<ProgressValueEventArgs> ValueChanged { get; set; }
        [Parameter] public EventCallback<ProgressValueEventArgs> ProgressCompleted { get; set; }

        protected override void OnParametersSet()
        {
            if (Bar != null) Bar.Events = this;
        }
    }

    public class SfProgressBar : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public ProgressType Type { get; set; }
        [Parameter] public double Value { get; set; }
        [Parameter] public double Minimum { get; set; }
        [Parameter] public double Maximum { get; set; } = 100;
        [Parameter] public bool IsIndeterminate { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string ProgressColor { get; set; } = "#e3165b";
        [Parameter] public bool ShowProgressValue { get; set; }

        internal ProgressBarEvents Events { get; set; }
        private double? lastValue;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (Events == null || lastValue == Value) return;
            lastValue = Value;
            var args = new ProgressValueEventArgs { Value = Value, Max = Maximum, Name = "valueChanged" };
            await Events.ValueChanged.InvokeAsync(args);
            if (Value >= Maximum) await Events.ProgressCompleted.InvokeAsync(new ProgressValueEventArgs { Value = Value, Max = Maximum, Name = "progressCompleted" });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var range = Maximum - Minimum;
            var percent = range <= 0 ? 0 : Math.Clamp((Value - Minimum) / range * 100, 0, 100);
            var height = string.IsNullOrEmpty(Height) ? "10" : Height.TrimEnd('p', 'x');
            OpenRoot(b, 0, "div", "e-progressbar e-control", $"width:{Width};");
            b.AddAttribute(6, "role", "progressbar");
            b.AddAttribute(7, "aria-valuemin", Minimum);
            b.AddAttribute(8, "aria-valuemax", Maximum);
            if (!IsIndeterminate) b.AddAttribute(9, "aria-valuenow", Value);
            b.OpenComponent<CascadingValue<SfProgressBar>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            if (Type == ProgressType.Circular)
            {
                var r = 40;
                var length = 2 * Math.PI * r;
                var shown = IsIndeterminate ? 0.25 : percent / 100;
                b.AddMarkupContent(20, $"<svg viewBox=\"0 0 100 100\" style=\"width:{height}px;height:{height}px;\"><circle cx=\"50\" cy=\"50\" r=\"{r}\" fill=\"none\" stroke=\"#eee\" stroke-width=\"8\"/>"
                    + $"<circle cx=\"50\" cy=\"50\" r=\"{r}\" fill=\"none\" stroke=\"{ProgressColor}\" stroke-width=\"8\" stroke-dasharray=\"{length * shown:0.#} {length:0.#}\" transform=\"rotate(-90 50 50)\">"
                    + (IsIndeterminate ? "<animateTransform attributeName=\"transform\" type=\"rotate\" from=\"0 50 50\" to=\"360 50 50\" dur=\"1s\" repeatCount=\"indefinite\"/>" : "")
                    + "</circle></svg>");
            }
            else
            {
                b.OpenElement(30, "div");
                b.AddAttribute(31, "class", "e-progressbar-track");
                b.AddAttribute(32, "style", $"position:relative;overflow:hidden;background:#eee;height:{height}px;border-radius:4px;");
                b.OpenElement(33, "div");
                b.AddAttribute(34, "class", "e-progressbar-value");
                // An indeterminate linear bar here is a still block of 30 percent in the middle of
                // the track, unlike Syncfusion, whose indeterminate bar keeps moving across the
                // track.
                b.AddAttribute(35, "style", IsIndeterminate
                    ? $"position:absolute;height:100%;width:30%;background:{ProgressColor};left:35%;"
                    : $"height:100%;width:{percent.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}%;background:{ProgressColor};");
                b.CloseElement();
                b.CloseElement();
            }
            if (ShowProgressValue && !IsIndeterminate)
            {
                b.OpenElement(40, "span");
                b.AddContent(41, $"{percent:0}%");
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
