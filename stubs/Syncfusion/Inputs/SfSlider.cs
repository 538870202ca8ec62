// Stand-in for the Syncfusion package: SfSlider, a range input (one thumb, or two for a Range slider) bound to Value.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Inputs
{
    public enum SliderType { Default, MinRange, Range }

    public enum Placement { Before, After, Both, None }

    public enum TooltipPlacement { Before, After }

    public enum TooltipShowOn { Auto, Focus, Hover, Always, Click }

    public class SliderTooltipEventArgs<TValue>
    {
        public TValue Value { get; set; }
        /// <summary>The tooltip's text; a handler may replace it.</summary>
        public string Text { get; set; }
    }

    public class SliderTickEventArgs
    {
        public double Value { get; set; }
        /// <summary>The tick's label; a handler may replace it.</summary>
        public string Text { get; set; }
    }

    public class SliderChangeEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public TValue PreviousValue { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class SliderEvents<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "SfSlider")] private object Slider { get; set; }
        [Parameter] public EventCallback<SliderTooltipEventArgs<TValue>> OnTooltipChange { get; set; }
        [Parameter] public EventCallback<SliderTickEventArgs> TicksRendering { get; set; }
        [Parameter] public EventCallback<SliderChangeEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnParametersSet()
        {
            if (Slider is SfSlider<TValue> slider) slider.SetEvents(this);
        }
    }

    public class SliderTicks : ComponentBase
    {
        [CascadingParameter(Name = "SfSlider")] private object Slider { get; set; }
        [Parameter] public Placement Placement { get; set; } = Placement.None;
        [Parameter] public double LargeStep { get; set; } = 10;
        /// <summary>
        /// SmallStep and ShowSmallTicks are never read, so this stub draws no small ticks.
        /// Syncfusion instead draws small ticks between the large ones when ShowSmallTicks is true.
        /// </summary>
        [Parameter] public double SmallStep { get; set; } = 1;
        [Parameter] public bool ShowSmallTicks { get; set; }

        protected override void OnParametersSet() => (Slider as ISliderParts)?.SetTicks(this);
    }

    public class SliderTooltip : ComponentBase
    {
        [CascadingParameter(Name = "SfSlider")] private object Slider { get; set; }
        [Parameter] public TooltipPlacement Placement { get; set; }
        [Parameter] public TooltipShowOn ShowOn { get; set; }
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet() => (Slider as ISliderParts)?.SetTooltip(this);
    }

    internal interface ISliderParts
    {
        void SetTicks(SliderTicks ticks);
        void SetTooltip(SliderTooltip tooltip);
    }

    public class SfSlider<TValue> : SfStandInComponent, ISliderParts
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public double Min { get; set; }
        [Parameter] public double Max { get; set; } = 100;
        [Parameter] public double Step { get; set; } = 1;
        [Parameter] public SliderType Type { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ReadOnly { get; set; }
        /// <summary>Update Value while dragging rather than on release.</summary>
        [Parameter] public bool IsImmediateValue { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public RenderFragment ChildContent { get; set; }

        private SliderEvents<TValue> events;
        private SliderTicks ticks;
        private SliderTooltip tooltip;
        private RefreshableFragment labels;

        internal void SetEvents(SliderEvents<TValue> value) => events = value;

        public void SetTicks(SliderTicks value)
        {
            ticks = value;
            labels?.Update();
        }

        public void SetTooltip(SliderTooltip value)
        {
            tooltip = value;
            labels?.Update();
        }

        /// <summary>Places the thumbs again (after the slider was hidden).</summary>
        public Task RepositionAsync()
        {
            labels?.Update();
            return Task.CompletedTask;
        }

        private double[] Numbers()
        {
            if (Value is System.Collections.IEnumerable many && Value is not string)
            {
                return many.Cast<object>().Select(FieldReader.ToDouble).ToArray();
            }
            return new[] { Value == null ? Min : FieldReader.ToDouble(Value) };
        }

        private TValue Build(double[] numbers)
        {
            var type = typeof(TValue);
            if (type.IsArray)
            {
                var element = type.GetElementType();
                var array = Array.CreateInstance(element, numbers.Length);
                for (var i = 0; i < numbers.Length; i++) array.SetValue(FieldReader.ConvertTo(numbers[i], element), i);
                return (TValue)(object)array;
            }
            return FieldReader.ConvertTo<TValue>(numbers[0]);
        }

        private async Task SetAsync(int thumb, string text, bool final)
        {
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var v)) return;
            var numbers = Numbers();
            if (thumb >= numbers.Length) return;
            numbers[thumb] = v;
            if (numbers.Length == 2 && numbers[0] > numbers[1]) numbers = new[] { numbers[1], numbers[0] };
            if (!final && !IsImmediateValue)
            {
                labels?.Update();
                return;
            }
            var previous = Value;
            var value = Build(numbers);
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (events != null) await events.ValueChange.InvokeAsync(new SliderChangeEventArgs<TValue> { Value = value, PreviousValue = previous, IsInteracted = true });
            labels?.Update();
        }

        private string TooltipText()
        {
            var numbers = Numbers();
            var args = new SliderTooltipEventArgs<TValue> { Value = Value, Text = string.Join(" - ", numbers.Select(n => n.ToString(tooltip?.Format, CultureInfo.CurrentCulture))) };
            if (events != null && events.OnTooltipChange.HasDelegate)
            {
                // The handler is synchronous in the callers; its Text change is read at once.
                _ = events.OnTooltipChange.InvokeAsync(args);
            }
            return args.Text;
        }

        private void RenderLabels(RenderTreeBuilder b)
        {
            // With no SliderTooltip child, this stub still shows the value text, whereas
            // Syncfusion keeps the tooltip hidden unless IsVisible is set. With IsVisible set,
            // this stub always shows the text whatever ShowOn says, where Syncfusion shows it on
            // hover, focus or click as ShowOn picks.
            if (tooltip == null || tooltip.IsVisible || tooltip.ShowOn == TooltipShowOn.Always)
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "e-slider-tooltip e-tooltip-wrap");
                b.AddAttribute(2, "style", "text-align:center;font-size:.85em;");
                b.AddContent(3, TooltipText());
                b.CloseElement();
            }
            // Any Placement but None gives one row of labels under the inputs in this stub.
            // Syncfusion instead places the ticks before, after or on both sides of the track as
            // Placement says.
            if (ticks != null && ticks.Placement != Placement.None && ticks.LargeStep > 0 && (Max - Min) / ticks.LargeStep <= 100)
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-scale");
                b.AddAttribute(12, "style", "display:flex;justify-content:space-between;font-size:.75em;");
                for (var v = Min; v <= Max; v += ticks.LargeStep)
                {
                    var args = new SliderTickEventArgs { Value = v, Text = v.ToString(CultureInfo.CurrentCulture) };
                    if (events != null && events.TicksRendering.HasDelegate) _ = events.TicksRendering.InvokeAsync(args);
                    b.OpenElement(13, "span");
                    b.AddAttribute(14, "class", "e-tick");
                    b.AddContent(15, args.Text);
                    b.CloseElement();
                }
                b.CloseElement();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var numbers = Numbers();
            OpenRoot(b, 0, "div", "e-control-wrapper e-slider-container" + (Enabled ? "" : " e-disabled"), $"width:{Width};");
            b.OpenComponent<CascadingValue<object>>(10);
            b.AddAttribute(11, "Value", (object)this);
            b.AddAttribute(12, "Name", "SfSlider");
            b.AddAttribute(13, "IsFixed", true);
            b.AddAttribute(14, "ChildContent", ChildContent);
            b.CloseComponent();
            var thumbs = Type == SliderType.Range ? Math.Min(2, numbers.Length) : 1;
            for (var t = 0; t < thumbs; t++)
            {
                var thumb = t;
                b.OpenElement(20, "input");
                b.SetKey(thumb);
                b.AddAttribute(21, "type", "range");
                b.AddAttribute(22, "class", "e-slider");
                b.AddAttribute(23, "min", Min.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(24, "max", Max.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(25, "step", Step.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(26, "value", numbers[thumb].ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(27, "disabled", !Enabled || ReadOnly);
                b.AddAttribute(28, "style", "width:100%;");
                b.AddAttribute(29, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => SetAsync(thumb, Convert.ToString(e.Value), false)));
                b.AddAttribute(30, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => SetAsync(thumb, Convert.ToString(e.Value), true)));
                b.CloseElement();
            }
            b.OpenComponent<RefreshableFragment>(40);
            b.AddAttribute(41, "Content", (RenderFragment)RenderLabels);
            b.AddComponentReferenceCapture(42, r => labels = (RefreshableFragment)r);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
