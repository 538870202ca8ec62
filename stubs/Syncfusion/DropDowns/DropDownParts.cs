// Stand-in for the Syncfusion package: field settings, events and templates tags of the drop-downs.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Hands its field names to the enclosing drop-down.</summary>
    public abstract class DropDownFieldSettingsBase : ComponentBase
    {
        [CascadingParameter] internal IDropDownOwner Owner { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public string GroupBy { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public string Disabled { get; set; }

        /// <summary>
        /// Only Text, Value and GroupBy change what the stub lists. IconCss and Disabled reach the
        /// owner, but no stub list draws an item icon or blocks an item, whereas Syncfusion shows
        /// the icon and makes disabled items unselectable.
        /// </summary>
        protected override void OnParametersSet()
            => Owner?.SetFields(new FieldSettingsModel { Text = Text, Value = Value, GroupBy = GroupBy, IconCss = IconCss, Disabled = Disabled });
    }

    public class DropDownListFieldSettings : DropDownFieldSettingsBase { }
    public class ComboBoxFieldSettings : DropDownFieldSettingsBase { }
    public class MultiSelectFieldSettings : DropDownFieldSettingsBase { }
    public class AutoCompleteFieldSettings : DropDownFieldSettingsBase { }
    public class ListBoxFieldSettings : DropDownFieldSettingsBase { }

    /// <summary>The handlers a drop-down raises.</summary>
    public abstract class DropDownEventsBase<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] internal IDropDownOwner Owner { get; set; }
        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        [Parameter] public EventCallback<SelectEventArgs<TItem>> OnValueSelect { get; set; }
        [Parameter] public EventCallback<FilteringEventArgs> Filtering { get; set; }
        [Parameter] public EventCallback<object> Blur { get; set; }
        [Parameter] public EventCallback<object> Focus { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> DataBound { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> Closed { get; set; }

        /// <summary>
        /// Only the callbacks declared on these tags exist here. Syncfusion's events tags carry
        /// more, such as OnActionBegin and OnActionComplete.
        /// </summary>
        protected override void OnParametersSet() => Owner?.SetEvents(this);
    }

    public class DropDownListEvents<TValue, TItem> : DropDownEventsBase<TValue, TItem> { }
    public class ComboBoxEvents<TValue, TItem> : DropDownEventsBase<TValue, TItem> { }
    public class AutoCompleteEvents<TValue, TItem> : DropDownEventsBase<TValue, TItem> { }

    public class MultiSelectEvents<TValue, TItem> : DropDownEventsBase<TValue, TItem>
    {
        [Parameter] public EventCallback<MouseEventArgs> Cleared { get; set; }
        [Parameter] public EventCallback<RemoveEventArgs<TItem>> OnValueRemove { get; set; }
        [Parameter] public EventCallback<RemoveEventArgs<TItem>> ValueRemoved { get; set; }
    }

    public class ListBoxEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] internal IDropDownOwner Owner { get; set; }
        [Parameter] public EventCallback<ListBoxChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        [Parameter] public EventCallback<DropEventArgs<TItem>> Dropped { get; set; }
        [Parameter] public EventCallback<DropEventArgs<TItem>> OnDrop { get; set; }

        protected override void OnParametersSet() => Owner?.SetEvents(this);
    }

    /// <summary>The templates a drop-down renders its items, value, header and footer with.</summary>
    public abstract class DropDownTemplatesBase<TItem> : ComponentBase
    {
        [CascadingParameter] internal IDropDownOwner Owner { get; set; }
        [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }
        [Parameter] public RenderFragment<TItem> ValueTemplate { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment FooterTemplate { get; set; }
        [Parameter] public RenderFragment NoRecordsTemplate { get; set; }

        protected override void OnParametersSet() => Owner?.SetTemplates(this);
    }

    public class DropDownListTemplates<TItem> : DropDownTemplatesBase<TItem> { }
    public class ComboBoxTemplates<TItem> : DropDownTemplatesBase<TItem> { }
    public class MultiSelectTemplates<TItem> : DropDownTemplatesBase<TItem> { }
    public class AutoCompleteTemplates<TItem> : DropDownTemplatesBase<TItem> { }
    public class ListBoxTemplates<TItem> : DropDownTemplatesBase<TItem> { }
}
