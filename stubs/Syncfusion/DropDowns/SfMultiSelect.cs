// Stand-in for the Syncfusion package: SfMultiSelect, a drop-down whose Value is a collection of the chosen items' values.
using System.Collections;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// Holds the chosen items in a list that MatchValue rebuilds from Value whenever Value is a new
    /// object or its count no longer matches. Build turns that list back into Value as an array or
    /// List of the element type, and Value becomes default when nothing is chosen. Toggling from
    /// the popup, removing a chip, clearing and select all each change the list and go through
    /// CommitAsync, which sets Value, calls ValueChanged, notifies the EditContext and raises
    /// ValueChange. Select and remove events can cancel a change first, and a new choice is refused
    /// once MaximumSelectionLength items are chosen.
    /// </summary>
    [CascadingTypeParameter(nameof(TValue))]
    [CascadingTypeParameter(nameof(TItem))]
    public class SfMultiSelect<TValue, TItem> : SfDropDownBase<TItem>
    {
        protected override string[] StateParameters => new[] { "Value" };

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public VisualMode Mode { get; set; }
        [Parameter] public bool EnableSelectAll { get; set; }
        [Parameter] public bool ShowSelectAll { get; set; }
        [Parameter] public string SelectAllText { get; set; } = "Select All";
        [Parameter] public string FilterBarPlaceholder { get; set; }
        [Parameter] public int MaximumSelectionLength { get; set; } = 1000;
        /// <summary>
        /// ShowDropDownIcon is accepted, but nothing in this stub renders an icon for it, unlike
        /// Syncfusion, which shows a drop-down arrow when it is true.
        /// </summary>
        [Parameter] public bool ShowDropDownIcon { get; set; }
        [Parameter] public bool HideSelectedItem { get; set; } = true;
        [Parameter] public bool ClosePopupOnSelect { get; set; } = true;

        private readonly List<TItem> chosen = new List<TItem>();
        private TValue knownValue;
        private bool initialized;

        private static Type ElementType
        {
            get
            {
                var t = typeof(TValue);
                if (t.IsArray) return t.GetElementType();
                if (t.IsGenericType) return t.GetGenericArguments()[0];
                return typeof(object);
            }
        }

        protected override Task AfterParametersAsync()
        {
            if (!initialized || !ReferenceEquals(Value, knownValue) || chosen.Count != Count(Value)) MatchValue();
            return Task.CompletedTask;
        }

        protected override void OnFieldsChanged() => MatchValue();

        /// <summary>The chosen items are the known items whose values Value holds.</summary>
        private void MatchValue()
        {
            knownValue = Value;
            initialized = true;
            chosen.Clear();
            if (Value is IEnumerable values)
            {
                foreach (var v in values)
                {
                    var item = v is TItem whole && ElementType == typeof(TItem) ? whole : FindItem(v);
                    if (item != null) chosen.Add(item);
                }
            }
        }

        private static int Count(TValue value) => value is IEnumerable e ? e.Cast<object>().Count() : 0;

        private object ElementOf(TItem item)
        {
            if (ElementType == typeof(TItem) || (ElementType.IsAssignableFrom(typeof(TItem)) && string.IsNullOrEmpty(Fields.Value))) return item;
            return FieldReader.ConvertTo(ItemValue(item), ElementType);
        }

        private TValue Build()
        {
            var elements = chosen.Select(ElementOf).ToList();
            var type = typeof(TValue);
            if (type.IsArray)
            {
                var array = Array.CreateInstance(ElementType, elements.Count);
                for (var i = 0; i < elements.Count; i++) array.SetValue(elements[i], i);
                return (TValue)(object)array;
            }
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ElementType));
            foreach (var e in elements) list.Add(e);
            return (TValue)list;
        }

        private async Task CommitAsync(bool interacted, TItem item)
        {
            var previous = Value;
            var value = chosen.Count == 0 ? default : Build();
            Value = value;
            knownValue = value;
            await ValueChanged.InvokeAsync(value);
            if (ValueExpression != null) EditContext?.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
            await RaiseAsync("ValueChange", new ChangeEventArgs<TValue, TItem> { Value = value, PreviousValue = previous, ItemData = item, IsInteracted = interacted });
        }

        private async Task ToggleAsync(TItem item)
        {
            var existing = chosen.FirstOrDefault(c => SameItem(c, item));
            if (existing != null)
            {
                await RemoveAsync(existing);
                return;
            }
            if (chosen.Count >= MaximumSelectionLength) return;
            var args = new SelectEventArgs<TItem> { ItemData = item, IsInteracted = true };
            await RaiseAsync("OnValueSelect", args);
            if (args.Cancel) return;
            chosen.Add(item);
            await CommitAsync(true, item);
            if (Mode != VisualMode.CheckBox && ClosePopupOnSelect) await HidePopupAsync();
        }

        private async Task RemoveAsync(TItem item)
        {
            var args = new RemoveEventArgs<TItem> { ItemData = item, IsInteracted = true };
            await RaiseAsync("OnValueRemove", args);
            if (args.Cancel) return;
            chosen.RemoveAll(c => SameItem(c, item));
            await CommitAsync(true, item);
            await RaiseAsync("ValueRemoved", args);
        }

        public async Task ClearAsync()
        {
            chosen.Clear();
            await CommitAsync(false, default);
            await RaiseAsync("Cleared", new MouseEventArgs());
            Refresh();
        }

        public async Task SelectAllAsync(bool selectAll)
        {
            chosen.Clear();
            if (selectAll) chosen.AddRange(ListData.Take(MaximumSelectionLength));
            await CommitAsync(false, default);
            Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var disabled = !Enabled;
            OpenRoot(b, 0, "div", "e-multiselect e-input-group e-control-wrapper" + (disabled ? " e-disabled" : ""), WrapperStyle + "flex-wrap:wrap;");
            b.AddAttribute(6, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, async e =>
            {
                FilterText = null;
                await HidePopupAsync();
                await RaiseAsync<object>("Blur", e);
            }));
            if (Mode == VisualMode.CheckBox || Mode == VisualMode.Delimiter)
            {
                b.OpenElement(10, "span");
                b.AddAttribute(11, "class", "e-delim-values");
                b.AddContent(12, string.Join(", ", chosen.Select(ItemText)));
                b.CloseElement();
            }
            else
            {
                foreach (var item in chosen.ToList())
                {
                    b.OpenElement(20, "span");
                    b.SetKey(item);
                    b.AddAttribute(21, "class", "e-chips");
                    b.AddAttribute(22, "style", "display:inline-flex;align-items:center;margin:2px;padding:0 6px;border-radius:10px;background:#eee;");
                    b.OpenElement(23, "span");
                    b.AddAttribute(24, "class", "e-chipcontent");
                    if (Templates?.ValueTemplate != null) b.AddContent(25, Templates.ValueTemplate, item);
                    else b.AddContent(26, ItemText(item));
                    b.CloseElement();
                    if (!disabled)
                    {
                        b.OpenElement(27, "span");
                        b.AddAttribute(28, "class", "e-chips-close");
                        b.AddAttribute(29, "style", "cursor:pointer;margin-left:4px;");
                        b.AddAttribute(30, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveAsync(item)));
                        b.AddEventPreventDefaultAttribute(31, "onmousedown", true);
                        b.AddContent(32, "×");
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
            }
            b.OpenElement(40, "input");
            b.AddAttribute(41, "class", "e-dropdownbase");
            b.AddAttribute(42, "type", "text");
            b.AddAttribute(43, "value", FilterText);
            b.AddAttribute(44, "placeholder", chosen.Count == 0 ? Placeholder : FilterBarPlaceholder);
            b.AddAttribute(45, "disabled", disabled);
            b.AddAttribute(46, "readonly", Readonly);
            b.AddAttribute(47, "autocomplete", "off");
            b.AddAttribute(48, "style", "flex:1;min-width:4em;border:none;outline:none;");
            b.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                if (RemoteRead != null && ListData.Count == 0) await LoadAsync(FilterText);
                await ShowPopupAsync();
            }));
            b.AddAttribute(50, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnFilterInputAsync(Convert.ToString(e.Value))));
            b.AddAttribute(51, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => OnKeyDownAsync(e, ToggleAsync)));
            b.AddAttribute(52, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, e => RaiseAsync<object>("Focus", e)));
            b.AddElementReferenceCapture(53, r => InputElement = r);
            b.CloseElement();
            if (ShowClearButton && chosen.Count > 0 && !disabled)
            {
                b.OpenElement(60, "span");
                b.AddAttribute(61, "class", "e-clear-icon");
                b.AddAttribute(62, "style", "cursor:pointer;padding:0 4px;");
                b.AddAttribute(63, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, ClearAsync));
                b.AddEventPreventDefaultAttribute(64, "onmousedown", true);
                b.AddContent(65, "×");
                b.CloseElement();
            }
            if (PopupOpen && (EnableSelectAll || ShowSelectAll) && Mode == VisualMode.CheckBox)
            {
                b.OpenElement(70, "div");
                b.AddAttribute(71, "class", "e-selectall-parent");
                b.AddAttribute(72, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectAllAsync(chosen.Count < ListData.Count)));
                b.AddEventPreventDefaultAttribute(73, "onmousedown", true);
                b.AddContent(74, SelectAllText);
                b.CloseElement();
            }
            RenderPopup(b, i => chosen.Any(c => SameItem(c, i)), ToggleAsync, Mode == VisualMode.CheckBox);
            RenderChildTags(b);
            b.CloseElement();
        }
    }
}
