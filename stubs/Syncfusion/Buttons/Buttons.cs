// Stand-in for the Syncfusion package: buttons, check boxes, radio buttons, switches and the floating action button.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Buttons
{
    public enum IconPosition { Left, Right, Top, Bottom }

    public enum LabelPosition { After, Before }

    public enum FabPosition { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>Raised when a check box or switch changes.</summary>
    public class ChangeEventArgs<T>
    {
        public T Checked { get; set; }
        public EventArgs Event { get; set; }
    }

    /// <summary>Raised when a radio button is chosen.</summary>
    public class ChangeArgs<T>
    {
        public T Value { get; set; }
        public EventArgs Event { get; set; }
    }

    public class SfButton : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public IconPosition IconPosition { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool IsToggle { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        private bool active;

        private async Task ClickAsync(MouseEventArgs e)
        {
            if (IsToggle) active = !active;
            await OnClick.InvokeAsync(e);
            await InvokeAttributeAsync("onclick", e);
        }

        public Task ClickAsync() => ClickAsync(new MouseEventArgs());

        internal static void RenderIcon(RenderTreeBuilder b, int seq, string iconCss, IconPosition position)
        {
            if (string.IsNullOrEmpty(iconCss)) return;
            b.OpenElement(seq, "span");
            b.AddAttribute(seq + 1, "class", $"e-btn-icon {iconCss} e-icon-{position.ToString().ToLowerInvariant()}");
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "button", "e-control e-btn e-lib" + (IsPrimary ? " e-primary" : "") + (active ? " e-active" : "")
                + (ChildContent == null && string.IsNullOrEmpty(Content) && !string.IsNullOrEmpty(IconCss) ? " e-icon-btn" : ""));
            b.AddAttribute(6, "disabled", Disabled);
            b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => ClickAsync(e)));
            if (IconPosition == IconPosition.Left || IconPosition == IconPosition.Top) RenderIcon(b, 10, IconCss, IconPosition);
            if (ChildContent != null) b.AddContent(20, ChildContent);
            else b.AddContent(21, Content);
            if (IconPosition == IconPosition.Right || IconPosition == IconPosition.Bottom) RenderIcon(b, 30, IconCss, IconPosition);
            b.CloseElement();
        }
    }

    public class SfFab : SfButton
    {
        [Parameter] public FabPosition Position { get; set; } = FabPosition.BottomRight;
        [Parameter] public bool Visible { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            var pos = Position.ToString();
            var vertical = pos.StartsWith("Top") ? "top:16px;" : pos.StartsWith("Middle") ? "top:50%;" : "bottom:16px;";
            var horizontal = pos.EndsWith("Left") ? "left:16px;" : pos.EndsWith("Center") ? "left:50%;" : "right:16px;";
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-fab-wrapper");
            b.AddAttribute(2, "style", "position:fixed;z-index:1000;" + vertical + horizontal);
            base.BuildRenderTree(b);
            b.CloseElement();
        }
    }

    /// <summary>Buttons shown side by side.</summary>
    public class SfButtonGroup : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// No selection mode is handled here: children render as given and no group state changes
        /// on a click, whereas Syncfusion's button group can keep one or several buttons selected
        /// through its Mode.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-btn-group");
            b.AddContent(10, ChildContent);
            b.CloseElement();
        }
    }

    public class ButtonGroupButton : SfButton
    {
        /// <summary>
        /// Selected is accepted but never read, so a selected button renders like any other; in
        /// Syncfusion it marks the button as selected within its group.
        /// </summary>
        [Parameter] public bool Selected { get; set; }
    }

    /// <summary>A check box bound to Checked (Value is the same binding under another name).</summary>
    public class SfCheckBox<TChecked> : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Checked", "Value" };

        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public TChecked Value { get; set; }
        [Parameter] public EventCallback<TChecked> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> ValueExpression { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public LabelPosition LabelPosition { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Indeterminate { get; set; }
        [Parameter] public bool EnableTriState { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TChecked>> ValueChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> Change { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> CheckedChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        private bool usesValue;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            usesValue = parameters.TryGetValue<object>(nameof(Value), out _) && !parameters.TryGetValue<object>(nameof(Checked), out _);
            // Markup whose TChecked is inferred hands ValueChange over as a plain change handler: it is called on each change.
            if (parameters.TryGetValue<object>(nameof(ValueChange), out var change) && change is EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> plain)
            {
                var given = new Dictionary<string, object>();
                foreach (var p in parameters)
                {
                    if (p.Cascading) EditContext = p.Value as EditContext;
                    else given[p.Name] = p.Name == nameof(ValueChange) ? EventCallback.Factory.Create<ChangeEventArgs<TChecked>>(this, e => plain.InvokeAsync(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = e.Checked })) : p.Value;
                }
                parameters = ParameterView.FromDictionary(given);
            }
            return base.SetParametersAsync(parameters);
        }

        private TChecked State => usesValue ? Value : Checked;

        private bool IsChecked => State is bool b && b;

        private async Task ToggleAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            // The box the user ticked or cleared says what it now is (a click handler may already have set the bound value).
            object next = e?.Value is bool ticked && !EnableTriState ? ticked : State switch
            {
                null => true,
                bool b when EnableTriState && typeof(TChecked) == typeof(bool?) && b => null,
                bool b => !b,
                _ => true
            };
            var value = next == null ? default : (TChecked)next;
            Checked = value;
            Value = value;
            await CheckedChanged.InvokeAsync(value);
            await ValueChanged.InvokeAsync(value);
            if (CheckedExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(CheckedExpression));
            else if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            await ValueChange.InvokeAsync(new ChangeEventArgs<TChecked> { Checked = value, Event = e });
            var plain = new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value };
            await Change.InvokeAsync(plain);
            await CheckedChange.InvokeAsync(plain);
            await OnChange.InvokeAsync(plain);
            await InvokeAttributeAsync("onchange", plain);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var disabled = Disabled || !Enabled;
            OpenRoot(b, 0, "label", "e-checkbox-wrapper e-wrapper" + (disabled ? " e-checkbox-disabled" : ""), "display:inline-flex;align-items:center;gap:4px;cursor:pointer;", false);
            if (LabelPosition == LabelPosition.Before) RenderLabel(b, 5);
            b.OpenElement(10, "input");
            InnerAttributes(b, 11);
            b.AddAttribute(13, "class", "e-control e-checkbox e-lib");
            b.AddAttribute(14, "type", "checkbox");
            b.AddAttribute(15, "checked", IsChecked);
            b.AddAttribute(16, "disabled", disabled);
            b.AddAttribute(17, "name", Name);
            b.AddAttribute(18, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ToggleAsync));
            if (OnClick.HasDelegate) b.AddAttribute(19, "onclick", OnClick);
            b.CloseElement();
            if (Indeterminate || (EnableTriState && State == null))
            {
                b.OpenElement(20, "span");
                b.AddAttribute(21, "class", "e-frame e-stop");
                b.CloseElement();
            }
            if (LabelPosition == LabelPosition.After) RenderLabel(b, 30);
            b.AddContent(40, ChildContent);
            b.CloseElement();
        }

        private void RenderLabel(RenderTreeBuilder b, int seq)
        {
            if (string.IsNullOrEmpty(Label)) return;
            b.OpenElement(seq, "span");
            b.AddAttribute(seq + 1, "class", "e-label");
            b.AddContent(seq + 2, Label);
            b.CloseElement();
        }
    }

    /// <summary>A radio button: checked while the bound Checked value equals its Value; choosing it sets Checked to Value.</summary>
    public class SfRadioButton<TChecked> : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Checked" };

        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public LabelPosition LabelPosition { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<ChangeArgs<TChecked>> ValueChange { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        private bool IsChecked
        {
            get
            {
                if (Checked == null) return false;
                if (Value == null) return Checked is bool b && b;
                return string.Equals(Convert.ToString(Checked, System.Globalization.CultureInfo.InvariantCulture), Value, StringComparison.OrdinalIgnoreCase);
            }
        }

        private async Task ChooseAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var value = Value == null ? FieldReader.ConvertTo<TChecked>(true) : FieldReader.ConvertTo<TChecked>(Value);
            Checked = value;
            await CheckedChanged.InvokeAsync(value);
            if (CheckedExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(CheckedExpression));
            await ValueChange.InvokeAsync(new ChangeArgs<TChecked> { Value = value, Event = e });
            await InvokeAttributeAsync("onchange", e);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "label", "e-radio-wrapper e-wrapper" + (Disabled ? " e-radio-disabled" : ""), "display:inline-flex;align-items:center;gap:4px;cursor:pointer;", false);
            if (LabelPosition == LabelPosition.Before) RenderLabel(b, 5);
            b.OpenElement(10, "input");
            InnerAttributes(b, 11);
            b.AddAttribute(13, "class", "e-control e-radio e-lib");
            b.AddAttribute(14, "type", "radio");
            b.AddAttribute(15, "name", Name);
            b.AddAttribute(16, "value", Value);
            b.AddAttribute(17, "checked", IsChecked);
            b.AddAttribute(18, "disabled", Disabled);
            b.AddAttribute(19, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChooseAsync));
            b.CloseElement();
            if (LabelPosition == LabelPosition.After) RenderLabel(b, 30);
            b.CloseElement();
        }

        private void RenderLabel(RenderTreeBuilder b, int seq)
        {
            if (string.IsNullOrEmpty(Label)) return;
            b.OpenElement(seq, "span");
            b.AddAttribute(seq + 1, "class", "e-label");
            b.AddContent(seq + 2, Label);
            b.CloseElement();
        }
    }

    /// <summary>An on/off switch bound to Checked.</summary>
    public class SfSwitch<TChecked> : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Checked" };

        [Parameter] public TChecked Checked { get; set; }
        [Parameter] public EventCallback<TChecked> CheckedChanged { get; set; }
        [Parameter] public Expression<Func<TChecked>> CheckedExpression { get; set; }
        [Parameter] public string OnLabel { get; set; }
        [Parameter] public string OffLabel { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public LabelPosition LabelPosition { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TChecked>> ValueChange { get; set; }
        [CascadingParameter] private EditContext EditContext { get; set; }

        private bool IsOn => Checked is bool b && b;

        private async Task ToggleAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var value = FieldReader.ConvertTo<TChecked>(!IsOn);
            Checked = value;
            await CheckedChanged.InvokeAsync(value);
            if (CheckedExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(CheckedExpression));
            await ValueChange.InvokeAsync(new ChangeEventArgs<TChecked> { Checked = value, Event = e });
            await InvokeAttributeAsync("onchange", e);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "label", "e-switch-wrapper" + (IsOn ? " e-switch-active" : "") + (Disabled ? " e-switch-disabled" : ""), "display:inline-flex;align-items:center;gap:4px;cursor:pointer;", false);
            if (!string.IsNullOrEmpty(Label) && LabelPosition == LabelPosition.Before) b.AddContent(5, Label);
            b.OpenElement(10, "input");
            InnerAttributes(b, 11);
            b.AddAttribute(13, "class", "e-control e-switch e-lib");
            b.AddAttribute(14, "type", "checkbox");
            b.AddAttribute(15, "role", "switch");
            b.AddAttribute(16, "name", Name);
            b.AddAttribute(17, "checked", IsOn);
            b.AddAttribute(18, "disabled", Disabled);
            b.AddAttribute(19, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ToggleAsync));
            b.CloseElement();
            var state = IsOn ? OnLabel : OffLabel;
            if (!string.IsNullOrEmpty(state))
            {
                b.OpenElement(20, "span");
                b.AddAttribute(21, "class", IsOn ? "e-switch-on" : "e-switch-off");
                b.AddContent(22, state);
                b.CloseElement();
            }
            if (!string.IsNullOrEmpty(Label) && LabelPosition == LabelPosition.After) b.AddContent(30, Label);
            b.CloseElement();
        }
    }

    /// <summary>
    /// Only four icon names exist in this stub, whereas Syncfusion's IconName lists a large
    /// built-in icon set.
    /// </summary>
    public enum IconName { ExportPdf, ExportExcel, PdfExport, FileExcel }

    public enum IconSize { Small, Standard, Medium, Large }

    /// <summary>A font icon.</summary>
    public class SfIcon : SfStandInComponent
    {
        [Parameter] public IconName Name { get; set; }
        [Parameter] public IconSize Size { get; set; } = IconSize.Standard;
        [Parameter] public string Title { get; set; }
        [Parameter] public string IconCss { get; set; }

        private static string Kebab(string name) => string.Concat(name.Select((c, i) => i > 0 && char.IsUpper(c) ? "-" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "span", $"e-icons e-{Kebab(Name.ToString())} e-{Size.ToString().ToLowerInvariant()} {IconCss}".Trim(), "cursor:pointer;");
            b.AddAttribute(6, "title", Title);
            b.AddAttribute(7, "role", "img");
            b.AddAttribute(8, "aria-label", Title ?? Name.ToString());
            b.CloseElement();
        }
    }
}
