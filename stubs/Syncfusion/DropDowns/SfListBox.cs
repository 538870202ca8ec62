// Stand-in for the Syncfusion package: SfListBox, a list of items that can be chosen and dragged to another list box of its scope.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// Keeps its own copy of the bound items, reloaded only when DataSource becomes a different
    /// object, so AddItemsAsync, RemoveItemAsync and drops change what is shown without touching
    /// the bound collection. Clicks toggle items in a selection whose values become Value. A drag
    /// is held per Scope in a static table shared by all boxes with the same type arguments, and a
    /// drop on another box moves the item there and raises Dropped on the source box.
    /// </summary>
    [CascadingTypeParameter(nameof(TValue))]
    [CascadingTypeParameter(nameof(TItem))]
    public class SfListBox<TValue, TItem> : SfDropDownBase<TItem>
    {
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public bool AllowDragAndDrop { get; set; }
        [Parameter] public string Scope { get; set; }
        [Parameter] public string Height { get; set; }

        /// <summary>The list box an item is being dragged from, and the item, per scope.</summary>
        private static readonly Dictionary<string, (SfListBox<TValue, TItem> Source, TItem Item)> Dragging = new();

        private readonly List<TItem> items = new List<TItem>();
        private readonly List<TItem> selected = new List<TItem>();
        private IEnumerable<TItem> shownSource;

        private string ListId => ID ?? (HtmlAttributes != null && HtmlAttributes.TryGetValue("id", out var id) ? Convert.ToString(id) : null);

        protected override Task AfterParametersAsync()
        {
            if (!ReferenceEquals(shownSource, DataSource))
            {
                shownSource = DataSource;
                items.Clear();
                items.AddRange(ListData);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// itemIndex is ignored in this stub: items are appended and then sorted, unlike
        /// Syncfusion, which inserts them at the given index.
        /// </summary>
        public new Task AddItemsAsync(IEnumerable<TItem> added, int? itemIndex = null)
        {
            foreach (var item in (added ?? Enumerable.Empty<TItem>()).ToList())
            {
                if (!items.Any(i => SameItem(i, item))) items.Add(item);
            }
            Sort();
            Refresh();
            return Task.CompletedTask;
        }

        public Task RemoveItemAsync(IEnumerable<TItem> removed)
        {
            foreach (var item in (removed ?? Enumerable.Empty<TItem>()).ToList())
            {
                items.RemoveAll(i => SameItem(i, item));
                selected.RemoveAll(i => SameItem(i, item));
            }
            Refresh();
            return Task.CompletedTask;
        }

        private void Sort()
        {
            if (SortOrder == SortOrder.None) return;
            var sorted = (SortOrder == SortOrder.Ascending ? items.OrderBy(ItemText) : items.OrderByDescending(ItemText)).ToList();
            items.Clear();
            items.AddRange(sorted);
        }

        private async Task ChooseAsync(TItem item)
        {
            if (!Enabled) return;
            if (selected.Any(s => SameItem(s, item))) selected.RemoveAll(s => SameItem(s, item));
            else selected.Add(item);
            var value = Values();
            Value = value;
            await ValueChanged.InvokeAsync(value);
            await RaiseAsync("ValueChange", new ListBoxChangeEventArgs<TValue, TItem> { Value = value, Items = selected.ToList() });
        }

        private TValue Values()
        {
            var values = selected.Select(ItemValue).ToList();
            var type = typeof(TValue);
            if (type.IsArray)
            {
                var element = type.GetElementType();
                var array = Array.CreateInstance(element, values.Count);
                for (var i = 0; i < values.Count; i++) array.SetValue(FieldReader.ConvertTo(values[i], element), i);
                return (TValue)(object)array;
            }
            return FieldReader.ConvertTo<TValue>(values.FirstOrDefault());
        }

        private async Task DropAsync()
        {
            if (Scope == null || !Dragging.TryGetValue(Scope, out var drag)) return;
            Dragging.Remove(Scope);
            if (drag.Source != this)
            {
                drag.Source.items.RemoveAll(i => SameItem(i, drag.Item));
                drag.Source.Refresh();
                if (!items.Any(i => SameItem(i, drag.Item))) items.Add(drag.Item);
                Sort();
            }
            await drag.Source.RaiseAsync("Dropped", new DropEventArgs<TItem> { Items = new[] { drag.Item }, TargetId = ListId });
            Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-listbox-wrapper e-lib" + (Enabled ? "" : " e-disabled"), string.IsNullOrEmpty(Height) ? "min-height:2em;" : $"height:{Height};overflow:auto;");
            if (AllowDragAndDrop || Scope != null)
            {
                b.AddAttribute(6, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => { }));
                b.AddEventPreventDefaultAttribute(7, "ondragover", true);
                b.AddAttribute(8, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, DropAsync));
            }
            b.OpenElement(10, "ul");
            b.AddAttribute(11, "class", "e-list-parent e-ul");
            b.AddAttribute(12, "style", "list-style:none;padding:0;margin:0;");
            foreach (var item in items)
            {
                var isSelected = selected.Any(s => SameItem(s, item));
                b.OpenElement(20, "li");
                b.SetKey(item);
                b.AddAttribute(21, "class", "e-list-item" + (isSelected ? " e-selected" : ""));
                b.AddAttribute(22, "style", "padding:4px 8px;cursor:pointer;" + (isSelected ? "background:#e3165b22;" : ""));
                b.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChooseAsync(item)));
                if ((AllowDragAndDrop || Scope != null) && Enabled)
                {
                    b.AddAttribute(24, "draggable", "true");
                    b.AddAttribute(25, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => { if (Scope != null) Dragging[Scope] = (this, item); }));
                }
                if (Templates?.ItemTemplate != null) b.AddContent(26, Templates.ItemTemplate, item);
                else b.AddContent(27, ItemText(item));
                b.CloseElement();
            }
            b.CloseElement();
            RenderChildTags(b);
            b.CloseElement();
        }
    }
}
