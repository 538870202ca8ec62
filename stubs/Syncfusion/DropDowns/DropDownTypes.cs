// Stand-in for the Syncfusion package: drop-down enums and event arguments.
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.DropDowns
{
    public enum FilterType { StartsWith, EndsWith, Contains }

    public enum VisualMode { Default, Delimiter, Box, CheckBox }

    public enum SortOrder { None, Ascending, Descending }

    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public TValue PreviousValue { get; set; }
        public TItem ItemData { get; set; }
        public TItem PreviousItemData { get; set; }
        public bool IsInteracted { get; set; }
        /// <summary>
        /// No drop-down in these stubs ever sets Event, here or in SelectEventArgs, so it stays
        /// null even when IsInteracted is true. Syncfusion fills it with the browser event for a
        /// user change.
        /// </summary>
        public EventArgs Event { get; set; }
    }

    public class SelectEventArgs<TItem>
    {
        public TItem ItemData { get; set; }
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
        public EventArgs Event { get; set; }
    }

    public class RemoveEventArgs<TItem>
    {
        public TItem ItemData { get; set; }
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
    }

    public class FilteringEventArgs
    {
        public string Text { get; set; }
        public bool Cancel { get; set; }
        /// <summary>Set by a handler that supplies the list itself (through FilterAsync).</summary>
        public bool PreventDefaultAction { get; set; }
    }

    public class PopupEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class DropEventArgs<TItem>
    {
        public IEnumerable<TItem> Items { get; set; }
        public object Value { get; set; }
        public string TargetId { get; set; }
        public bool Cancel { get; set; }
    }

    public class ListBoxChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public IEnumerable<TItem> Items { get; set; }
    }

    /// <summary>The field names that map the data items to text and value.</summary>
    public class FieldSettingsModel
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string GroupBy { get; set; }
        public string IconCss { get; set; }
        public string Disabled { get; set; }
    }
}
