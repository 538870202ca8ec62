// Stand-in for the Syncfusion package: date, date-time, time and date-range pickers drawn as the browser's date inputs.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Calendars
{
    public enum CalendarView { Month, Year, Decade }

    public class ChangedEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public TValue PreviousValue { get; set; }
        public bool IsInteracted { get; set; }
        public EventArgs Event { get; set; }
        public string Text { get; set; }
    }

    public class RangePickerEventArgs<TValue>
    {
        public TValue StartDate { get; set; }
        public TValue EndDate { get; set; }
        public bool IsInteracted { get; set; }
        public int DaySpan { get; set; }
    }

    /// <summary>Conversions between the bound type (DateTime, DateTime?, DateOnly, DateTimeOffset) and the input's text.</summary>
    internal static class DateText
    {
        public static DateTime? ToDate(object value) => value switch
        {
            null => null,
            DateTime d => d,
            DateOnly d => d.ToDateTime(TimeOnly.MinValue),
            DateTimeOffset d => d.DateTime,
            TimeOnly t => DateTime.Today.Add(t.ToTimeSpan()),
            TimeSpan t => DateTime.Today.Add(t),
            _ => null
        };

        public static T FromDate<T>(DateTime? date)
        {
            if (date == null) return default;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            object value = type == typeof(DateOnly) ? DateOnly.FromDateTime(date.Value)
                : type == typeof(DateTimeOffset) ? new DateTimeOffset(date.Value)
                : type == typeof(TimeOnly) ? TimeOnly.FromDateTime(date.Value)
                : type == typeof(TimeSpan) ? date.Value.TimeOfDay
                : date.Value;
            return (T)value;
        }

        public static string Html(DateTime? date, string kind) => date == null ? null : kind switch
        {
            "month" => date.Value.ToString("yyyy-MM", CultureInfo.InvariantCulture),
            "datetime-local" => date.Value.ToString("yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture),
            "time" => date.Value.ToString("HH:mm", CultureInfo.InvariantCulture),
            _ => date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
        };

        public static DateTime? Parse(string text, string kind, DateTime? keep)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (kind == "time")
            {
                return TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var t) ? (keep ?? DateTime.Today).Date.Add(t) : keep;
            }
            if (kind == "month") text += "-01";
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return keep;
            // A date input keeps the time of day the bound value had.
            return kind == "date" && keep.HasValue ? d.Date.Add(keep.Value.TimeOfDay) : d;
        }
    }

    /// <summary>A date input bound to Value; raises ValueChange (events tag) and OnChange.</summary>
    public abstract class DatePickerBase<TValue> : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public DateTime Min { get; set; } = new DateTime(1900, 1, 1);
        [Parameter] public DateTime Max { get; set; } = new DateTime(2099, 12, 31);
        /// <summary>
        /// Format is used only for the Text passed to the change event, while the input shows the
        /// browser's own date format; in Syncfusion, Format sets the text the picker displays.
        /// </summary>
        [Parameter] public string Format { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// FloatLabelType, ShowClearButton, ShowTodayButton, AllowEdit and Start are accepted but
        /// never read, so no floating label, clear button or Today button is drawn and the input
        /// stays editable unless Readonly; in Syncfusion these set the label behaviour, those
        /// buttons, whether typing is allowed and the popup calendar's first view.
        /// </summary>
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool ShowClearButton { get; set; } = true;
        [Parameter] public bool ShowTodayButton { get; set; } = true;
        [Parameter] public bool AllowEdit { get; set; } = true;
        [Parameter] public CalendarView Start { get; set; }
        [Parameter] public CalendarView Depth { get; set; }
        [Parameter] public string Width { get; set; }
        /// <summary>
        /// Step is accepted but never read; in Syncfusion's time picker it sets the minutes between
        /// entries of the popup time list.
        /// </summary>
        [Parameter] public int Step { get; set; } = 30;
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        internal object Events { get; set; }
        protected abstract string Kind { get; }
        private ElementReference input;

        public async Task FocusAsync()
        {
            try { await input.FocusAsync(); } catch (InvalidOperationException) { }
        }

        private async Task SetAsync(DateTime? date)
        {
            if (date.HasValue && date.Value.Date < Min.Date) date = Min;
            if (date.HasValue && date.Value.Date > Max.Date) date = Max;
            var previous = Value;
            var value = DateText.FromDate<TValue>(date);
            if (EqualityComparer<TValue>.Default.Equals(value, previous)) return;
            Value = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            var args = new ChangedEventArgs<TValue> { Value = value, PreviousValue = previous, IsInteracted = true, Text = date?.ToString(Format ?? "d", CultureInfo.CurrentCulture) };
            if (Events?.GetType().GetProperty("ValueChange")?.GetValue(Events) is EventCallback<ChangedEventArgs<TValue>> cb) await cb.InvokeAsync(args);
            await OnChange.InvokeAsync(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
            await InvokeAttributeAsync("onchange", new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Only a Depth of Year changes anything, turning a date picker into the browser's
            // month input; in Syncfusion, Depth limits how far the popup calendar lets the user
            // drill down, and this stub has no popup calendar.
            var kind = Kind == "date" && Depth == CalendarView.Year ? "month" : Kind;
            var date = DateText.ToDate(Value);
            OpenRoot(b, 0, "span", "e-input-group e-control-wrapper e-date-wrapper" + (Enabled ? "" : " e-disabled"),
                "display:inline-flex;align-items:center;" + (string.IsNullOrEmpty(Width) ? "width:100%;" : $"width:{Width};"), false);
            // Every picker here is the browser's native input of the chosen type, not Syncfusion's
            // text box with a popup calendar or time list.
            b.OpenElement(7, "input");
            InnerAttributes(b, 8);
            var valid = ValueExpression != null && EditContext != null ? " " + EditContext.FieldCssClass(FieldIdentifier.Create(ValueExpression)) : "";
            b.AddAttribute(11, "class", "e-control e-datepicker e-lib e-input" + valid);
            b.AddAttribute(12, "type", kind);
            b.AddAttribute(13, "value", DateText.Html(date, kind));
            b.AddAttribute(14, "min", kind == "time" ? null : DateText.Html(Min, kind));
            b.AddAttribute(15, "max", kind == "time" ? null : DateText.Html(Max, kind));
            b.AddAttribute(16, "placeholder", Placeholder);
            b.AddAttribute(17, "title", Placeholder);
            b.AddAttribute(18, "disabled", !Enabled);
            b.AddAttribute(19, "readonly", Readonly);
            b.AddAttribute(20, "style", "flex:1;min-width:0;");
            b.AddAttribute(21, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this,
                e => SetAsync(DateText.Parse(Convert.ToString(e.Value), kind, date))));
            b.AddElementReferenceCapture(22, r => input = r);
            b.CloseElement();
            if (ChildContent != null)
            {
                b.OpenComponent<CascadingValue<object>>(30);
                b.AddAttribute(31, "Name", "DatePicker");
                b.AddAttribute(32, "Value", (object)this);
                b.AddAttribute(33, "IsFixed", true);
                b.AddAttribute(34, "ChildContent", ChildContent);
                b.CloseComponent();
            }
            b.CloseElement();
        }
    }

    public class SfDatePicker<TValue> : DatePickerBase<TValue>
    {
        protected override string Kind => "date";
    }

    public class SfDateTimePicker<TValue> : DatePickerBase<TValue>
    {
        protected override string Kind => "datetime-local";
    }

    public class SfTimePicker<TValue> : DatePickerBase<TValue>
    {
        protected override string Kind => "time";
    }

    /// <summary>The picker's ValueChange handler.</summary>
    public abstract class PickerEventsBase<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "DatePicker")] private object Parent { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent is DatePickerBase<TValue> picker) picker.Events = this;
        }
    }

    public class DatePickerEvents<TValue> : PickerEventsBase<TValue> { }
    public class DateTimePickerEvents<TValue> : PickerEventsBase<TValue> { }
    public class TimePickerEvents<TValue> : PickerEventsBase<TValue> { }

    /// <summary>Two date inputs bound to StartDate and EndDate.</summary>
    public class SfDateRangePicker<TValue> : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "StartDate", "EndDate" };

        [Parameter] public TValue StartDate { get; set; }
        [Parameter] public EventCallback<TValue> StartDateChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> StartDateExpression { get; set; }
        [Parameter] public TValue EndDate { get; set; }
        [Parameter] public EventCallback<TValue> EndDateChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> EndDateExpression { get; set; }
        [Parameter] public DateTime Min { get; set; } = new DateTime(1900, 1, 1);
        [Parameter] public DateTime Max { get; set; } = new DateTime(2099, 12, 31);
        /// <summary>
        /// Format and FloatLabelType are never read, and Placeholder only becomes each input's
        /// title tooltip; in Syncfusion they shape the text and label of the range box.
        /// </summary>
        [Parameter] public string Format { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ShowClearButton { get; set; } = true;
        [Parameter] public string Width { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        internal DateRangePickerEvents<TValue> Events { get; set; }

        private async Task SetAsync(bool start, string text)
        {
            var current = DateText.ToDate(start ? StartDate : EndDate);
            var date = DateText.Parse(text, "date", current);
            if (date.HasValue && date.Value < Min) date = Min;
            if (date.HasValue && date.Value > Max) date = Max;
            var value = DateText.FromDate<TValue>(date);
            if (start)
            {
                StartDate = value;
                await StartDateChanged.InvokeAsync(value);
                if (StartDateExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(StartDateExpression));
            }
            else
            {
                EndDate = value;
                await EndDateChanged.InvokeAsync(value);
                if (EndDateExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(EndDateExpression));
            }
            if (Events != null)
            {
                var s = DateText.ToDate(StartDate);
                var e = DateText.ToDate(EndDate);
                await Events.ValueChange.InvokeAsync(new RangePickerEventArgs<TValue>
                {
                    StartDate = StartDate, EndDate = EndDate, IsInteracted = true,
                    DaySpan = s.HasValue && e.HasValue ? (int)(e.Value.Date - s.Value.Date).TotalDays + 1 : 0
                });
            }
        }

        private void RenderInput(RenderTreeBuilder b, int seq, bool start)
        {
            b.OpenElement(seq, "input");
            b.AddAttribute(seq + 1, "class", "e-input e-daterangepicker");
            b.AddAttribute(seq + 2, "type", "date");
            b.AddAttribute(seq + 3, "value", DateText.Html(DateText.ToDate(start ? StartDate : EndDate), "date"));
            b.AddAttribute(seq + 4, "min", DateText.Html(Min, "date"));
            b.AddAttribute(seq + 5, "max", DateText.Html(Max, "date"));
            b.AddAttribute(seq + 6, "disabled", !Enabled);
            b.AddAttribute(seq + 7, "title", Placeholder);
            b.AddAttribute(seq + 8, "style", "flex:1;min-width:0;");
            b.AddAttribute(seq + 9, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => SetAsync(start, Convert.ToString(e.Value))));
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "span", "e-input-group e-control-wrapper e-date-range-wrapper" + (Enabled ? "" : " e-disabled"),
                "display:inline-flex;align-items:center;gap:4px;" + (string.IsNullOrEmpty(Width) ? "width:100%;" : $"width:{Width};"));
            // The range is shown as two separate native date inputs joined by a dash, whereas
            // Syncfusion shows one text box holding both dates and a popup of two calendars.
            RenderInput(b, 10, true);
            b.AddContent(30, "–");
            RenderInput(b, 40, false);
            if (ChildContent != null)
            {
                b.OpenComponent<CascadingValue<object>>(60);
                b.AddAttribute(61, "Name", "DateRangePicker");
                b.AddAttribute(62, "Value", (object)this);
                b.AddAttribute(63, "IsFixed", true);
                b.AddAttribute(64, "ChildContent", ChildContent);
                b.CloseComponent();
            }
            b.CloseElement();
        }
    }

    public class DateRangePickerEvents<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "DateRangePicker")] private object Parent { get; set; }
        [Parameter] public EventCallback<RangePickerEventArgs<TValue>> ValueChange { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent is SfDateRangePicker<TValue> picker) picker.Events = this;
        }
    }
}
