// Stand-in for the Syncfusion package (Syncfusion.Blazor.TreeGrid): a grid whose rows nest under their parents (IdMapping/ParentIdMapping).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.TreeGrid
{
    /// <summary>
    /// Shows its records as a tree: each record sits under the one whose IdMapping value equals its ParentIdMapping
    /// value; the column at TreeColumnIndex carries the indent and the expander. Filtering keeps the ancestors of
    /// the records that match; sorting orders the records among their siblings.
    /// </summary>
    public class SfTreeGrid<TValue> : SfGrid<TValue>
    {
        private readonly Dictionary<object, bool> expandedByKey = new Dictionary<object, bool>();
        private readonly Dictionary<object, int> levels = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly HashSet<object> parents = new HashSet<object>(ReferenceEqualityComparer.Instance);

        [Parameter] public string IdMapping { get; set; }
        [Parameter] public string ParentIdMapping { get; set; }

        /// <summary>A boolean field telling that a record has children (before they are known).</summary>
        [Parameter] public string HasChildMapping { get; set; }

        /// <summary>A boolean field holding whether a record starts expanded.</summary>
        [Parameter] public string ExpandStateMapping { get; set; }

        [Parameter] public int TreeColumnIndex { get; set; }
        [Parameter] public bool EnableCollapseAll { get; set; }

        /// <summary>Starts with every row open (the default unless EnableCollapseAll).</summary>
        [Parameter] public bool ExpandAll { get; set; }
        [Parameter] public bool AllowSearching { get; set; }

        private TreeGridEvents<TValue> TreeEvents => Parts.Events as TreeGridEvents<TValue>;

        private object KeyOf(TValue record) => FieldReader.Get(record, IdMapping);

        private bool IsExpanded(TValue record)
        {
            var key = KeyOf(record);
            if (key != null && expandedByKey.TryGetValue(key, out var expanded))
            {
                return expanded;
            }
            if (!string.IsNullOrEmpty(ExpandStateMapping) && FieldReader.Get(record, ExpandStateMapping) is bool state)
            {
                return state;
            }
            return ExpandAll || !EnableCollapseAll;
        }

        private bool HasChildren(TValue record)
        {
            return parents.Contains(record) || (!string.IsNullOrEmpty(HasChildMapping) && FieldReader.Get(record, HasChildMapping) is bool has && has);
        }

        private protected override List<TValue> ArrangeRecords(List<TValue> records)
        {
            levels.Clear();
            parents.Clear();
            if (string.IsNullOrEmpty(IdMapping) || string.IsNullOrEmpty(ParentIdMapping))
            {
                return records;
            }
            var source = (DataSource ?? Enumerable.Empty<TValue>()).ToList();
            var byKey = new Dictionary<object, TValue>();
            foreach (var record in source)
            {
                var key = KeyOf(record);
                if (key != null && !byKey.ContainsKey(key))
                {
                    byKey[key] = record;
                }
            }
            // Records kept by the filters bring their ancestors along, so that they can be reached.
            var kept = new List<TValue>(records);
            var present = new HashSet<object>(records.Cast<object>(), ReferenceEqualityComparer.Instance);
            foreach (var record in records)
            {
                var parentKey = FieldReader.Get(record, ParentIdMapping);
                while (parentKey != null && byKey.TryGetValue(parentKey, out var parent) && present.Add(parent))
                {
                    kept.Add(parent);
                    parentKey = FieldReader.Get(parent, ParentIdMapping);
                }
            }
            var keys = new HashSet<object>(kept.Select(KeyOf).Where(k => k != null));
            var children = new Dictionary<object, List<TValue>>();
            var roots = new List<TValue>();
            foreach (var record in kept)
            {
                var parentKey = FieldReader.Get(record, ParentIdMapping);
                if (parentKey == null || !keys.Contains(parentKey) || FieldReader.SameValue(parentKey, KeyOf(record)))
                {
                    roots.Add(record);
                    continue;
                }
                var owner = kept.First(r => FieldReader.SameValue(KeyOf(r), parentKey));
                var ownerKey = KeyOf(owner);
                if (!children.TryGetValue(ownerKey, out var list))
                {
                    children[ownerKey] = list = new List<TValue>();
                }
                list.Add(record);
                parents.Add(owner);
            }
            var ordered = new List<TValue>();
            void Walk(TValue record, int level)
            {
                levels[record] = level;
                ordered.Add(record);
                var key = KeyOf(record);
                if (key != null && IsExpanded(record) && children.TryGetValue(key, out var list))
                {
                    foreach (var child in list)
                    {
                        Walk(child, level + 1);
                    }
                }
            }
            foreach (var root in roots)
            {
                Walk(root, 0);
            }
            return ordered;
        }

        private protected override RenderFragment CellPrefix(GridColumn column, TValue record)
        {
            var shown = Columns.Where(c => c.IsShown).ToList();
            if (shown.IndexOf(column) != Math.Max(0, TreeColumnIndex) || shown.Count == 0)
            {
                return null;
            }
            int level = levels.TryGetValue(record, out var l) ? l : 0;
            bool hasChildren = HasChildren(record);
            bool expanded = IsExpanded(record);
            return b =>
            {
                b.OpenElement(0, "span");
                b.AddAttribute(1, "class", "e-treecolumn-indent");
                b.AddAttribute(2, "style", "display:inline-block;width:" + (level * 16) + "px");
                b.CloseElement();
                b.OpenElement(3, "button");
                b.AddAttribute(4, "type", "button");
                b.AddAttribute(5, "class", "e-icons " + (hasChildren ? (expanded ? "e-treegridexpand" : "e-treegridcollapse") : "e-none"));
                b.AddAttribute(6, "aria-expanded", hasChildren ? (expanded ? "true" : "false") : null);
                b.AddAttribute(7, "style", "border:none;background:none;width:16px" + (hasChildren ? string.Empty : ";visibility:hidden"));
                b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => expanded ? CollapseRowAsync(record) : ExpandRowAsync(record)));
                b.AddEventStopPropagationAttribute(9, "onclick", true);
                b.AddContent(10, hasChildren ? (expanded ? "\u25BE" : "\u25B8") : string.Empty);
                b.CloseElement();
            };
        }

        /// <summary>Opens a record's children.</summary>
        public async Task ExpandRowAsync(TValue record)
        {
            var key = KeyOf(record);
            if (key == null)
            {
                return;
            }
            expandedByKey[key] = true;
            // Only Expanded is raised here, after the row is already marked open; Syncfusion's
            // tree grid also raises a cancelable Expanding event first, which this stub has no
            // step for.
            if (TreeEvents?.Expanded.HasDelegate == true)
            {
                await TreeEvents.Expanded.InvokeAsync(new RowExpandedEventArgs<TValue> { Data = record });
            }
            await RedrawAsync();
        }

        /// <summary>Hides a record's children.</summary>
        public async Task CollapseRowAsync(TValue record)
        {
            var key = KeyOf(record);
            if (key == null)
            {
                return;
            }
            expandedByKey[key] = false;
            // Only Collapsed is raised here, after the row is already marked closed; Syncfusion's
            // tree grid also raises a cancelable Collapsing event first, which this stub has no
            // step for.
            if (TreeEvents?.Collapsed.HasDelegate == true)
            {
                await TreeEvents.Collapsed.InvokeAsync(new RowCollapsedEventArgs<TValue> { Data = record });
            }
            await RedrawAsync();
        }

        public Task ExpandAllAsync() => SetAllAsync(true);

        public Task CollapseAllAsync() => SetAllAsync(false);

        private Task SetAllAsync(bool expanded)
        {
            foreach (var record in DataSource ?? Enumerable.Empty<TValue>())
            {
                var key = KeyOf(record);
                if (key != null)
                {
                    expandedByKey[key] = expanded;
                }
            }
            return RedrawAsync();
        }

        private Task RedrawAsync()
        {
            PreventRender(false);
            return InvokeAsync(Redraw);
        }
    }

    public class RowExpandedEventArgs<T>
    {
        public T Data { get; set; }
    }

    public class RowCollapsedEventArgs<T>
    {
        public T Data { get; set; }
    }
}
