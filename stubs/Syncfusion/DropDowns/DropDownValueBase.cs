// Stand-in for the Syncfusion package: the single-value drop-downs (DropDownList, ComboBox, AutoComplete).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>An input with a popup list: shows the chosen item's text, binds Value, raises OnValueSelect and ValueChange.</summary>
    public abstract class DropDownValueBase<TValue, TItem> : SfDropDownBase<TItem>
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public bool AllowCustom { get; set; } = true;
        /// <summary>
        /// Autofill is never read in this stub: typing does not complete the input with the first
        /// matching item, as Syncfusion's ComboBox does.
        /// </summary>
        [Parameter] public bool Autofill { get; set; }
        [Parameter] public bool ShowPopupButton { get; set; } = true;
        [Parameter] public int? Index { get; set; }

        /// <summary>Whether the text can be typed (ComboBox, AutoComplete) rather than only picked.</summary>
        protected abstract bool Editable { get; }
        protected abstract string RootClass { get; }

        protected TItem SelectedItem { get; set; }
        private TValue knownValue;
        private bool initialized;
        private string typedText;

        /// <summary>The text of the chosen item.</summary>
        public string Text
        {
            get
            {
                // The field settings tag may arrive after the value: look the item up again.
                if (SelectedItem == null && Value != null) SelectedItem = FindItem(Value);
                // A value no item has is shown as it is, but a number box's 0 is nothing chosen yet.
                return SelectedItem != null ? ItemText(SelectedItem)
                    : (Value == null || EqualityComparer<TValue>.Default.Equals(Value, default) ? null : Convert.ToString(Value));
            }
        }

        protected override async Task AfterParametersAsync()
        {
            if (!initialized || !EqualityComparer<TValue>.Default.Equals(Value, knownValue))
            {
                var previous = knownValue;
                var previousItem = SelectedItem;
                knownValue = Value;
                SelectedItem = FindItem(Value);
                if (SelectedItem == null && Value != null && RemoteRead != null && !string.IsNullOrEmpty(ValueFieldName))
                {
                    SelectedItem = await FetchByValueAsync(Value);
                }
                if (initialized)
                {
                    await RaiseAsync("ValueChange", new ChangeEventArgs<TValue, TItem>
                    {
                        Value = Value, PreviousValue = previous, ItemData = SelectedItem, PreviousItemData = previousItem, IsInteracted = false
                    });
                }
                initialized = true;
            }
            else if (SelectedItem == null && Value != null)
            {
                SelectedItem = FindItem(Value);
            }
            if (!initialized && Index.HasValue && Index.Value >= 0 && Index.Value < ListData.Count)
            {
                await SelectAsync(ListData[Index.Value], false);
            }
        }

        private async Task<TItem> FetchByValueAsync(object value)
        {
            var request = new Query().Where(ValueFieldName, "equal", value).ApplyTo(new DataManagerRequest());
            var result = await RemoteRead(request);
            var items = result is DataResult dr ? dr.Result : result as System.Collections.IEnumerable;
            if (items == null) return default;
            var found = items.Cast<object>().OfType<TItem>().FirstOrDefault(i => FieldReader.SameValue(ItemValue(i), value));
            if (found != null) KnownItems.Add(found);
            return found;
        }

        protected TValue ToValue(TItem item)
        {
            if (item == null) return default;
            var v = ItemValue(item);
            if (v is TValue typed) return typed;
            if (item is TValue whole && string.IsNullOrEmpty(Fields.Value) && string.IsNullOrEmpty(ValueField)) return whole;
            return FieldReader.ConvertTo<TValue>(v);
        }

        protected async Task PickAsync(TItem item)
        {
            var args = new SelectEventArgs<TItem> { ItemData = item, IsInteracted = true };
            await RaiseAsync("OnValueSelect", args);
            if (args.Cancel) return;
            await SelectAsync(item, true);
            typedText = null;
            await ClosePopupAsync();
        }

        private async Task ClosePopupAsync()
        {
            var wasFiltered = !string.IsNullOrEmpty(FilterText);
            FilterText = null;
            await HidePopupAsync();
            if (wasFiltered && DataSource != null) await LoadAsync(null);
        }

        /// <summary>Makes item the chosen one and tells the binding, the edit form and the ValueChange handler.</summary>
        protected async Task SelectAsync(TItem item, bool interacted)
        {
            var previous = Value;
            var previousItem = SelectedItem;
            var value = ToValue(item);
            SelectedItem = item;
            if (EqualityComparer<TValue>.Default.Equals(value, previous) && initialized) return;
            Value = value;
            knownValue = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            await RaiseAsync("ValueChange", new ChangeEventArgs<TValue, TItem>
            {
                Value = value, PreviousValue = previous, ItemData = item, PreviousItemData = previousItem, IsInteracted = interacted
            });
            if (OnChange.HasDelegate) await OnChange.InvokeAsync(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = value });
        }

        /// <summary>Sets a typed value that matches no item (custom value, or the AutoComplete's text).</summary>
        private async Task SetCustomAsync(string text)
        {
            var previous = Value;
            var previousItem = SelectedItem;
            // No CustomValueSpecifier event is raised before a custom value is set, unlike
            // Syncfusion's ComboBox; the typed text is just converted to TValue.
            TValue value = string.IsNullOrEmpty(text) ? default : FieldReader.ConvertTo<TValue>(text);
            SelectedItem = default;
            if (EqualityComparer<TValue>.Default.Equals(value, previous)) return;
            Value = value;
            knownValue = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            await RaiseAsync("ValueChange", new ChangeEventArgs<TValue, TItem>
            {
                Value = value, PreviousValue = previous, ItemData = default, PreviousItemData = previousItem, IsInteracted = true
            });
        }

        public async Task ClearAsync()
        {
            typedText = null;
            FilterText = null;
            await SelectAsync(default, true);
            Refresh();
        }

        private async Task OnInputAsync(ChangeEventArgs e)
        {
            var text = Convert.ToString(e.Value);
            typedText = text;
            if (OnInput.HasDelegate) await OnInput.InvokeAsync(e);
            if (Editable && !AllowFiltering && this is not SfAutoComplete<TValue, TItem>)
            {
                // A combo box without filtering moves to the first item that starts with the text.
                PopupOpen = true;
                ActiveIndex = ListData.FindIndex(i => ItemText(i).StartsWith(text, StringComparison.CurrentCultureIgnoreCase));
                return;
            }
            await OnFilterInputAsync(text);
        }

        private async Task OnBlurAsync(FocusEventArgs e)
        {
            if (Editable && typedText != null)
            {
                var text = typedText;
                typedText = null;
                var match = ListData.Concat(KnownItems).FirstOrDefault(i => string.Equals(ItemText(i), text, StringComparison.CurrentCultureIgnoreCase));
                if (string.IsNullOrEmpty(text)) await SelectAsync(default, true);
                else if (match != null) await SelectAsync(match, true);
                else if (AllowCustom && (typeof(TValue) == typeof(string) || this is SfAutoComplete<TValue, TItem>)) await SetCustomAsync(text);
            }
            typedText = null;
            await ClosePopupAsync();
            await RaiseAsync<object>("Blur", e);
        }

        private async Task OnFocusAsync(FocusEventArgs e) => await RaiseAsync<object>("Focus", e);

        private async Task TogglePopupAsync()
        {
            if (PopupOpen) await ClosePopupAsync();
            else
            {
                if (RemoteRead != null && ListData.Count == 0) await LoadAsync(FilterText);
                await ShowPopupAsync();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var disabled = !Enabled;
            OpenRoot(b, 0, "span", "e-input-group e-control-wrapper " + RootClass + (disabled ? " e-disabled" : "") + (FloatLabelType != Inputs.FloatLabelType.Never ? " e-float-input" : ""), WrapperStyle);
            b.AddAttribute(6, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
            var typing = Editable || AllowFiltering;
            var text = Text;
            var shown = typedText ?? (PopupOpen && FilterText != null ? FilterText : text);
            if (Templates?.ValueTemplate != null && SelectedItem != null && typedText == null)
            {
                b.OpenElement(10, "span");
                b.AddAttribute(11, "class", "e-input-value");
                b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TogglePopupAsync));
                b.AddContent(13, Templates.ValueTemplate, SelectedItem);
                b.CloseElement();
            }
            b.OpenElement(20, "input");
            b.AddAttribute(21, "class", "e-input e-dropdownlist");
            b.AddAttribute(22, "type", "text");
            b.AddAttribute(23, "value", Templates?.ValueTemplate != null && SelectedItem != null && typedText == null ? null : shown);
            b.AddAttribute(24, "placeholder", FloatLabelType == Inputs.FloatLabelType.Never ? Placeholder : null);
            b.AddAttribute(25, "readonly", !typing || Readonly);
            b.AddAttribute(26, "disabled", disabled);
            b.AddAttribute(27, "role", "combobox");
            b.AddAttribute(28, "aria-expanded", PopupOpen ? "true" : "false");
            b.AddAttribute(29, "autocomplete", "off");
            if (TabIndex != 0) b.AddAttribute(30, "tabindex", TabIndex);
            b.AddAttribute(31, "style", "flex:1;min-width:0;");
            b.AddAttribute(32, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
            b.AddAttribute(33, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => OnKeyDownAsync(e, PickAsync)));
            b.AddAttribute(34, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, OnFocusAsync));
            if (!Editable) b.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TogglePopupAsync));
            b.AddElementReferenceCapture(36, r => InputElement = r);
            b.CloseElement();
            RenderFloatLabel(b, !string.IsNullOrEmpty(shown));
            if (ShowClearButton && Value != null && !disabled && !Readonly)
            {
                b.OpenElement(40, "span");
                b.AddAttribute(41, "class", "e-clear-icon");
                b.AddAttribute(42, "title", "Clear");
                b.AddAttribute(43, "style", "cursor:pointer;padding:0 4px;");
                b.AddAttribute(44, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, ClearAsync));
                b.AddEventPreventDefaultAttribute(45, "onmousedown", true);
                b.AddContent(46, "×");
                b.CloseElement();
            }
            // An SfAutoComplete never gets the popup button in this stub, even when
            // ShowPopupButton is true, whereas Syncfusion's AutoComplete shows the button when
            // asked to.
            if (ShowPopupButton && this is not SfAutoComplete<TValue, TItem>)
            {
                b.OpenElement(50, "span");
                b.AddAttribute(51, "class", "e-input-group-icon e-ddl-icon e-search-icon");
                b.AddAttribute(52, "style", "cursor:pointer;padding:0 4px;");
                b.AddAttribute(53, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { if (!disabled) { await FocusAsync(); await TogglePopupAsync(); } }));
                b.AddEventPreventDefaultAttribute(54, "onmousedown", true);
                b.AddContent(55, "▾");
                b.CloseElement();
            }
            RenderPopup(b, i => SelectedItem != null && SameItem(i, SelectedItem), PickAsync);
            RenderChildTags(b);
            b.CloseElement();
        }
    }

    [CascadingTypeParameter(nameof(TValue))]
    [CascadingTypeParameter(nameof(TItem))]
    public class SfDropDownList<TValue, TItem> : DropDownValueBase<TValue, TItem>
    {
        protected override bool Editable => false;
        protected override string RootClass => "e-ddl";
    }

    [CascadingTypeParameter(nameof(TValue))]
    [CascadingTypeParameter(nameof(TItem))]
    public class SfComboBox<TValue, TItem> : DropDownValueBase<TValue, TItem>
    {
        protected override bool Editable => true;
        protected override string RootClass => "e-ddl e-combobox";
    }

    [CascadingTypeParameter(nameof(TValue))]
    [CascadingTypeParameter(nameof(TItem))]
    public class SfAutoComplete<TValue, TItem> : DropDownValueBase<TValue, TItem>
    {
        public SfAutoComplete()
        {
            FilterType = FilterType.Contains;
        }

        protected override bool Editable => true;
        protected override string RootClass => "e-ddl e-autocomplete";
    }
}
