// Stand-in for the Syncfusion package: SfNumericTextBox, a number input bound to Value, formatted while not focused.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Inputs
{
    public class SfNumericTextBox<TValue> : SfInputBase
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public TValue Min { get; set; }
        [Parameter] public TValue Max { get; set; }
        [Parameter] public TValue Step { get; set; }
        [Parameter] public int? Decimals { get; set; }
        [Parameter] public string Format { get; set; }
        /// <summary>
        /// Currency is accepted but never read in this stub. The Syncfusion box uses it to pick the
        /// currency symbol that a currency format such as "c2" shows.
        /// </summary>
        [Parameter] public string Currency { get; set; }
        [Parameter] public bool ShowSpinButton { get; set; } = true;
        [Parameter] public bool StrictMode { get; set; } = true;
        /// <summary>
        /// ValidateDecimalOnType is accepted but never read in this stub, so typing more digits
        /// than Decimals allows is not held back while typing. Decimals is applied only when Clamp
        /// rounds the parsed number. The Syncfusion box uses this flag to stop extra decimal digits
        /// as they are typed.
        /// </summary>
        [Parameter] public bool ValidateDecimalOnType { get; set; }
        [Parameter] public bool ValidateOnInput { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> Change { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnInput { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnFocus { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnBlur { get; set; }

        private bool focused;
        private string typed;
        internal NumericTextBoxEvents<TValue> Events { get; set; }

        private bool hasMin, hasMax, hasStep;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            hasMin = parameters.TryGetValue<object>(nameof(Min), out var min) && min != null;
            hasMax = parameters.TryGetValue<object>(nameof(Max), out var max) && max != null;
            hasStep = parameters.TryGetValue<object>(nameof(Step), out var step) && step != null;
            return base.SetParametersAsync(parameters);
        }

        private double? AsDouble(TValue v) => v == null ? null : FieldReader.ToDouble(v);

        private string Display()
        {
            if (Value == null) return string.Empty;
            if (focused) return typed ?? Convert.ToString(Value, CultureInfo.CurrentCulture);
            var number = FieldReader.ToDouble(Value);
            // With no Format, the value is shown as Convert.ToString gives it, so 10 shows as
            // "10". The Syncfusion box falls back to the "n2" format when not focused and would
            // show "10.00".
            var format = string.IsNullOrEmpty(Format) ? null : Format;
            try
            {
                return format == null ? Convert.ToString(Value, CultureInfo.CurrentCulture) : number.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return Convert.ToString(Value, CultureInfo.CurrentCulture);
            }
        }

        private TValue Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return default;
            var nf = CultureInfo.CurrentCulture.NumberFormat;
            var clean = new string(text.Where(c => char.IsDigit(c) || c == '-' || nf.NumberDecimalSeparator.Contains(c) || c == '.').ToArray());
            if (!double.TryParse(clean, NumberStyles.Any, CultureInfo.CurrentCulture, out var number)
                && !double.TryParse(clean, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                return Value;
            }
            return Clamp(number);
        }

        private TValue Clamp(double number)
        {
            var min = AsDouble(Min);
            var max = AsDouble(Max);
            if (StrictMode && hasMin && min.HasValue && number < min.Value) number = min.Value;
            if (StrictMode && hasMax && max.HasValue && number > max.Value) number = max.Value;
            if (Decimals.HasValue) number = Math.Round(number, Decimals.Value);
            return FieldReader.ConvertTo<TValue>(number);
        }

        private async Task SetAsync(TValue value)
        {
            if (EqualityComparer<TValue>.Default.Equals(value, Value)) return;
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            // As after the real component's script round trip, the page draws the bound value before the change event reaches it.
            await Task.Yield();
            var args = new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value };
            await ValueChange.InvokeAsync(args);
            if (Events != null) await Events.ValueChange.InvokeAsync(args);
            await OnChange.InvokeAsync(args);
            await Change.InvokeAsync(args);
            await InvokeAttributeAsync("onchange", args);
        }

        private async Task SpinAsync(int direction)
        {
            if (!Enabled || Readonly) return;
            var step = hasStep ? FieldReader.ToDouble(Step) : 1d;
            typed = null;
            await SetAsync(Clamp((Value == null ? 0 : FieldReader.ToDouble(Value)) + direction * step));
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-numeric");
            b.OpenElement(7, "input");
            InnerAttributes(b, 8);
            var valid = ValueExpression != null && EditContext != null ? " " + EditContext.FieldCssClass(FieldIdentifier.Create(ValueExpression)) : "";
            b.AddAttribute(11, "class", "e-control e-numerictextbox e-lib e-input" + valid);
            b.AddAttribute(12, "type", "text");
            b.AddAttribute(13, "inputmode", "decimal");
            b.AddAttribute(14, "value", Display());
            b.AddAttribute(15, "placeholder", FloatLabelType == FloatLabelType.Never ? Placeholder : null);
            b.AddAttribute(16, "disabled", !Enabled);
            b.AddAttribute(17, "readonly", Readonly);
            b.AddAttribute(18, "name", Name);
            b.AddAttribute(19, "role", "spinbutton");
            b.AddAttribute(20, "style", "flex:1;min-width:0;");
            b.AddAttribute(21, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, async e => { focused = true; typed = null; await OnFocus.InvokeAsync(e); }));
            b.AddAttribute(22, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, async e => { focused = false; typed = null; await OnBlur.InvokeAsync(e); }));
            b.AddAttribute(23, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async e =>
            {
                typed = Convert.ToString(e.Value);
                await OnInput.InvokeAsync(e);
                await InvokeAttributeAsync("oninput", e);
                if (ValidateOnInput) await SetAsync(Parse(typed));
            }));
            b.AddAttribute(24, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async e =>
            {
                var text = Convert.ToString(e.Value);
                typed = null;
                await SetAsync(Parse(text));
            }));
            b.AddAttribute(25, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, async e =>
            {
                if (e.Key == "ArrowUp") await SpinAsync(1);
                else if (e.Key == "ArrowDown") await SpinAsync(-1);
                // Tab and Enter take the typed number before a grid around the box moves to the next cell.
                else if (e.Key is "Tab" or "Enter" && typed != null) await SetAsync(Parse(typed));
            }));
            b.AddElementReferenceCapture(26, r => InputElement = r);
            b.CloseElement();
            RenderFloatLabel(b, Value != null);
            RenderClear(b, Value != null, () => SetAsync(default));
            if (ShowSpinButton && Enabled && !Readonly)
            {
                b.OpenElement(30, "span");
                b.AddAttribute(31, "class", "e-input-group-icon e-spin-down");
                b.AddAttribute(32, "style", "cursor:pointer;padding:0 4px;");
                b.AddAttribute(33, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => SpinAsync(-1)));
                b.AddEventPreventDefaultAttribute(34, "onmousedown", true);
                b.AddContent(35, "−");
                b.CloseElement();
                b.OpenElement(36, "span");
                b.AddAttribute(37, "class", "e-input-group-icon e-spin-up");
                b.AddAttribute(38, "style", "cursor:pointer;padding:0 4px;");
                b.AddAttribute(39, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => SpinAsync(1)));
                b.AddEventPreventDefaultAttribute(40, "onmousedown", true);
                b.AddContent(41, "+");
                b.CloseElement();
            }
            if (ChildContent != null)
            {
                b.OpenComponent<CascadingValue<object>>(50);
                b.AddAttribute(51, "Value", (object)this);
                b.AddAttribute(52, "Name", "NumericTextBox");
                b.AddAttribute(53, "IsFixed", true);
                b.AddAttribute(54, "ChildContent", ChildContent);
                b.CloseComponent();
            }
            b.CloseElement();
        }
    }

    /// <summary>The numeric text box's handlers: Created and ValueChange.</summary>
    public class NumericTextBoxEvents<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "NumericTextBox")] private object Parent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> ValueChange { get; set; }

        private bool created;

        protected override async Task OnParametersSetAsync()
        {
            if (Parent is SfNumericTextBox<TValue> box) box.Events = this;
            if (!created)
            {
                created = true;
                await Created.InvokeAsync(null);
            }
        }
    }
}
