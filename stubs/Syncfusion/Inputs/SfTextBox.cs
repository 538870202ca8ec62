// Stand-in for the Syncfusion package: SfTextBox, a text input (or text area) bound to Value.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Inputs
{
    public class SfTextBox : SfInputBase
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }
        [Parameter] public bool Multiline { get; set; }
        [Parameter] public InputType Type { get; set; } = InputType.Text;
        [Parameter] public AutoComplete Autocomplete { get; set; } = AutoComplete.On;
        /// <summary>Update Value on each keystroke rather than when the input is left.</summary>
        [Parameter] public bool ValidateOnInput { get; set; }
        [Parameter] public EventCallback<InputEventArgs> Input { get; set; }
        [Parameter] public EventCallback<ChangedEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnInput { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnFocus { get; set; }
        [Parameter] public EventCallback<FocusEventArgs> OnBlur { get; set; }
        [Parameter] public EventCallback<FocusInEventArgs> Focus { get; set; }
        [Parameter] public EventCallback<FocusOutEventArgs> Blur { get; set; }

        private string current;
        private readonly List<(string Position, string Icon)> icons = new List<(string, string)>();

        /// <summary>Adds an icon before ("prepend") or after ("append") the input.</summary>
        public Task AddIconAsync(string position, string icons, Dictionary<string, object> events = null)
        {
            // The events argument is never read in this stub, so the added icons get no handlers.
            // Syncfusion instead binds the given events to the icon element.
            foreach (var icon in (icons ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!this.icons.Contains((position, icon.Trim()))) this.icons.Add((position, icon.Trim()));
            }
            Refresh();
            return Task.CompletedTask;
        }

        private void RenderIcons(RenderTreeBuilder b, string position)
        {
            foreach (var (_, icon) in icons.Where(i => i.Position == position))
            {
                b.OpenElement(0, "span");
                b.AddAttribute(1, "class", "e-input-group-icon " + icon);
                b.CloseElement();
            }
        }

        private string shownValue;

        protected override void OnParametersSet()
        {
            // Text being typed stays until the bound value itself changes.
            if (shownValue == Value && current != null) return;
            shownValue = Value;
            current = Value;
        }

        private async Task SetAsync(string value, bool interacted)
        {
            var previous = Value;
            current = value;
            if (value == previous) return;
            Value = value;
            shownValue = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            await ValueChange.InvokeAsync(new ChangedEventArgs { Value = value, PreviousValue = previous, IsInteracted = interacted });
        }

        private async Task OnInputAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var previous = current;
            current = Convert.ToString(e.Value);
            // With ValidateOnInput the bound value follows each keystroke, and the page's input
            // handlers (Input, OnInput, which an "oninput" attribute also binds to) then read it
            // already updated.
            if (ValidateOnInput) await SetAsync(current, true);
            await Input.InvokeAsync(new InputEventArgs { Value = current, PreviousValue = previous, Event = e });
            await OnInput.InvokeAsync(e);
            await InvokeAttributeAsync("oninput", e);
        }

        private async Task OnChangeAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            await SetAsync(Convert.ToString(e.Value), true);
            await OnChange.InvokeAsync(e);
            await InvokeAttributeAsync("onchange", e);
        }

        private async Task OnFocusAsync(FocusEventArgs e)
        {
            await OnFocus.InvokeAsync(e);
            await Focus.InvokeAsync(new FocusInEventArgs { Value = current, Event = e });
        }

        private async Task OnBlurAsync(FocusEventArgs e)
        {
            await OnBlur.InvokeAsync(e);
            await Blur.InvokeAsync(new FocusOutEventArgs { Value = current, Event = e });
        }

        private static string HtmlType(InputType type) => type switch
        {
            InputType.Password => "password",
            InputType.Email => "email",
            InputType.Tel => "tel",
            InputType.Number => "number",
            InputType.Url => "url",
            InputType.Search => "search",
            InputType.Date => "date",
            InputType.Hidden => "hidden",
            _ => "text"
        };

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-textbox" + (Multiline ? " e-multi-line-input" : ""));
            b.OpenRegion(6);
            RenderIcons(b, "prepend");
            b.CloseRegion();
            b.OpenElement(7, Multiline ? "textarea" : "input");
            InnerAttributes(b, 8);
            var valid = ValueExpression != null && EditContext != null ? " " + EditContext.FieldCssClass(FieldIdentifier.Create(ValueExpression)) : "";
            b.AddAttribute(11, "class", "e-control e-textbox e-lib e-input" + valid);
            if (!Multiline) b.AddAttribute(12, "type", HtmlType(Type));
            b.AddAttribute(13, "value", current);
            b.AddAttribute(14, "placeholder", FloatLabelType == FloatLabelType.Never ? Placeholder : null);
            b.AddAttribute(15, "disabled", !Enabled);
            b.AddAttribute(16, "readonly", Readonly);
            b.AddAttribute(17, "name", Name);
            b.AddAttribute(18, "autocomplete", Autocomplete == AutoComplete.Off ? "off" : null);
            if (TabIndex != 0) b.AddAttribute(19, "tabindex", TabIndex);
            b.AddAttribute(20, "style", "flex:1;min-width:0;");
            b.AddAttribute(21, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInputAsync));
            b.AddAttribute(22, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnChangeAsync));
            b.AddAttribute(23, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, OnFocusAsync));
            b.AddAttribute(24, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
            b.AddElementReferenceCapture(25, r => InputElement = r);
            b.CloseElement();
            RenderFloatLabel(b, !string.IsNullOrEmpty(current));
            RenderClear(b, !string.IsNullOrEmpty(current), () => SetAsync(null, true));
            b.OpenRegion(220);
            RenderIcons(b, "append");
            b.CloseRegion();
            b.CloseElement();
        }
    }
}
