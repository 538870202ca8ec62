// Stand-in for the Syncfusion package: SfTreeView, a tree built from flat data (Id/ParentID fields) that selects and moves nodes.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>
    /// Renders a tree from flat data items that are linked by their Id and ParentID fields. It
    /// expands nodes on click or double-click, selects nodes, and moves a dropped node under its
    /// target by rewriting the dragged item's parent field.
    /// </summary>
    public enum ExpandAction { Click, DblClick, None }

    /// <summary>A node as the events report it.</summary>
    public class NodeData
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string ParentID { get; set; }
        public bool Expanded { get; set; }
        public bool HasChildren { get; set; }
        public string IsChecked { get; set; }
    }

    public class NodeSelectEventArgs
    {
        public string Action { get; set; }
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
        public NodeData NodeData { get; set; }
    }

    public class DragAndDropEventArgs
    {
        public bool Cancel { get; set; }
        public NodeData DraggedNodeData { get; set; }
        public NodeData DroppedNodeData { get; set; }
        /// <summary>"e-drop-in" when dropped on a node, "e-drop-out" when dropped off the tree.</summary>
        public string DropIndicator { get; set; }
        public int DropLevel { get; set; }
    }

    public class TreeViewFieldsSettings<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "SfTreeView")] private object Tree { get; set; }
        /// <summary>
        /// This stub reads only flat data linked through ParentID. Syncfusion's field settings also
        /// offer a Child member for nested data, and this stub has no parameter for it.
        /// </summary>
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string Id { get; set; } = "id";
        [Parameter] public string ParentID { get; set; } = "pid";
        [Parameter] public string Text { get; set; } = "text";
        [Parameter] public string HasChildren { get; set; } = "hasChildren";
        [Parameter] public string Expanded { get; set; } = "expanded";
        [Parameter] public string IconCss { get; set; } = "iconCss";
        [Parameter] public string Selected { get; set; } = "selected";
        [Parameter] public string Tooltip { get; set; } = "tooltip";

        protected override void OnParametersSet() => (Tree as SfTreeView<TValue>)?.SetFields(this);
    }

    public class TreeViewEvents<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "SfTreeView")] private object Tree { get; set; }
        [Parameter] public EventCallback<NodeSelectEventArgs> NodeSelected { get; set; }
        [Parameter] public EventCallback<NodeSelectEventArgs> NodeSelecting { get; set; }
        [Parameter] public EventCallback<DragAndDropEventArgs> OnNodeDragStop { get; set; }
        [Parameter] public EventCallback<DragAndDropEventArgs> NodeDropped { get; set; }

        protected override void OnParametersSet()
        {
            if (Tree is SfTreeView<TValue> tree) tree.Events = this;
        }
    }

    public class TreeViewTemplates<TValue> : ComponentBase
    {
        [CascadingParameter(Name = "SfTreeView")] private object Tree { get; set; }
        [Parameter] public RenderFragment<TValue> NodeTemplate { get; set; }

        protected override void OnParametersSet() => (Tree as SfTreeView<TValue>)?.SetTemplate(NodeTemplate);
    }

    public class SfTreeView<TValue> : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool AllowDragAndDrop { get; set; }
        [Parameter] public ExpandAction ExpandOn { get; set; } = ExpandAction.DblClick;
        [Parameter] public bool FullRowSelect { get; set; } = true;
        /// <summary>
        /// ShowCheckBox is ignored here: no checkboxes are drawn and NodeData.IsChecked is never
        /// filled. Syncfusion's tree draws a checkbox beside each node when this is true.
        /// </summary>
        [Parameter] public bool ShowCheckBox { get; set; }

        internal TreeViewEvents<TValue> Events { get; set; }
        private TreeViewFieldsSettings<TValue> fields;
        private RenderFragment<TValue> template;
        private readonly HashSet<string> expanded = new HashSet<string>();
        private readonly HashSet<string> collapsed = new HashSet<string>();
        private string selectedId;
        private TValue dragged;
        private RefreshableFragment body;

        internal void SetFields(TreeViewFieldsSettings<TValue> settings)
        {
            fields = settings;
            body?.Update();
        }

        internal void SetTemplate(RenderFragment<TValue> nodeTemplate)
        {
            var first = template == null && nodeTemplate != null;
            template = nodeTemplate;
            if (first) body?.Update();
        }

        private IEnumerable<TValue> Data => fields?.DataSource ?? Enumerable.Empty<TValue>();

        private string Id(TValue item) => FieldReader.Text(item, fields.Id);

        private string Parent(TValue item) => FieldReader.Text(item, fields.ParentID);

        /// <summary>The data items whose Id is nodeId (all of them when nodeId is null).</summary>
        public List<TValue> GetTreeData(string nodeId = null)
            => nodeId == null ? Data.ToList() : Data.Where(i => Id(i) == nodeId).ToList();

        private NodeData Node(TValue item) => item == null ? null : new NodeData
        {
            Id = Id(item),
            Text = FieldReader.Text(item, fields.Text),
            ParentID = Parent(item),
            Expanded = IsExpanded(item),
            HasChildren = Children(Id(item)).Any()
        };

        private IEnumerable<TValue> Children(string parentId)
            => Data.Where(i => string.IsNullOrEmpty(parentId) ? string.IsNullOrEmpty(Parent(i)) || !Data.Any(p => Id(p) == Parent(i)) : Parent(i) == parentId && Id(i) != parentId);

        private bool IsExpanded(TValue item)
        {
            var id = Id(item);
            if (expanded.Contains(id)) return true;
            if (collapsed.Contains(id)) return false;
            return FieldReader.Get(item, fields.Expanded) is bool b && b;
        }

        private void Toggle(TValue item)
        {
            var id = Id(item);
            if (IsExpanded(item)) { expanded.Remove(id); collapsed.Add(id); }
            else { collapsed.Remove(id); expanded.Add(id); }
            body?.Update();
        }

        private async Task SelectAsync(TValue item)
        {
            var args = new NodeSelectEventArgs { Action = "select", IsInteracted = true, NodeData = Node(item) };
            if (Events != null) await Events.NodeSelecting.InvokeAsync(args);
            if (args.Cancel) return;
            selectedId = Id(item);
            body?.Update();
            if (Events != null) await Events.NodeSelected.InvokeAsync(args);
        }

        private async Task DropAsync(TValue target)
        {
            var moving = dragged;
            dragged = default;
            if (moving == null || Events == null && !AllowDragAndDrop) return;
            var args = new DragAndDropEventArgs
            {
                DraggedNodeData = Node(moving),
                DroppedNodeData = Node(target),
                DropIndicator = target == null ? "e-drop-out" : "e-drop-in",
                DropLevel = target == null ? 0 : Depth(target) + 1
            };
            if (Events != null) await Events.OnNodeDragStop.InvokeAsync(args);
            if (args.Cancel || target == null || Id(target) == Id(moving)) return;
            var parentProp = moving.GetType().GetProperty(fields.ParentID);
            FieldReader.Set(moving, fields.ParentID, parentProp == null ? Id(target) : FieldReader.ConvertTo(FieldReader.Get(target, fields.Id), parentProp.PropertyType));
            expanded.Add(Id(target));
            if (Events != null) await Events.NodeDropped.InvokeAsync(args);
            body?.Update();
        }

        private int Depth(TValue item)
        {
            var depth = 0;
            var parent = Parent(item);
            while (!string.IsNullOrEmpty(parent) && depth < 100)
            {
                var p = Data.FirstOrDefault(i => Id(i) == parent);
                if (p == null) break;
                parent = Parent(p);
                depth++;
            }
            return depth;
        }

        private void RenderLevel(RenderTreeBuilder b, string parentId, int depth)
        {
            var children = Children(parentId).ToList();
            if (children.Count == 0 || depth > 50) return;
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", depth == 0 ? "e-list-parent e-ul" : "e-list-parent e-ul e-nested");
            b.AddAttribute(2, "style", "list-style:none;margin:0;padding-left:" + (depth == 0 ? "0" : "1.2em") + ";");
            foreach (var item in children)
            {
                var id = Id(item);
                var hasChildren = Children(id).Any() || FieldReader.Get(item, fields.HasChildren) is true;
                var open = IsExpanded(item);
                b.OpenElement(3, "li");
                b.SetKey(id);
                b.AddAttribute(4, "class", "e-list-item" + (id == selectedId ? " e-active" : "") + (open ? " e-node-expanded" : " e-node-collapsed"));
                b.AddAttribute(5, "title", FieldReader.Text(item, fields.Tooltip));
                b.OpenElement(6, "div");
                b.AddAttribute(7, "class", "e-text-content");
                b.AddAttribute(8, "style", "display:flex;align-items:center;gap:4px;cursor:pointer;" + (id == selectedId ? "background:#e3165b22;" : ""));
                if (AllowDragAndDrop)
                {
                    b.AddAttribute(9, "draggable", "true");
                    b.AddAttribute(10, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => dragged = item));
                    b.AddAttribute(11, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => { }));
                    b.AddEventPreventDefaultAttribute(12, "ondragover", true);
                    b.AddAttribute(13, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => DropAsync(item)));
                    b.AddEventStopPropagationAttribute(14, "ondrop", true);
                }
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    if (ExpandOn == ExpandAction.Click && hasChildren) Toggle(item);
                    await SelectAsync(item);
                }));
                if (ExpandOn == ExpandAction.DblClick && hasChildren) b.AddAttribute(16, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(item)));
                b.OpenElement(17, "span");
                b.AddAttribute(18, "class", hasChildren ? (open ? "e-icons e-icon-collapsible" : "e-icons e-icon-expandable") : "e-icons");
                b.AddAttribute(19, "style", "width:1em;display:inline-block;");
                if (hasChildren)
                {
                    b.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(item)));
                    b.AddEventStopPropagationAttribute(21, "onclick", true);
                    b.AddContent(22, open ? "▾" : "▸");
                }
                b.CloseElement();
                var icon = FieldReader.Text(item, fields.IconCss);
                if (!string.IsNullOrEmpty(icon))
                {
                    b.OpenElement(23, "span");
                    b.AddAttribute(24, "class", "e-list-icon " + icon);
                    b.CloseElement();
                }
                b.OpenElement(25, "span");
                b.AddAttribute(26, "class", "e-list-text");
                if (template != null) b.AddContent(27, template, item);
                else b.AddContent(28, FieldReader.Text(item, fields.Text));
                b.CloseElement();
                b.CloseElement();
                if (open && hasChildren)
                {
                    b.OpenRegion(30);
                    RenderLevel(b, id, depth + 1);
                    b.CloseRegion();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderTree(RenderTreeBuilder b)
        {
            if (fields == null) return;
            if (selectedId == null)
            {
                var chosen = Data.FirstOrDefault(i => FieldReader.Get(i, fields.Selected) is true);
                if (chosen != null) selectedId = Id(chosen);
            }
            RenderLevel(b, null, 0);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-treeview e-lib" + (FullRowSelect ? " e-fullrow-wrap" : ""));
            b.AddAttribute(6, "role", "tree");
            if (AllowDragAndDrop)
            {
                b.AddAttribute(7, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => { }));
                b.AddEventPreventDefaultAttribute(8, "ondragover", true);
                b.AddAttribute(9, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => DropAsync(default)));
            }
            b.OpenComponent<CascadingValue<object>>(10);
            b.AddAttribute(11, "Value", (object)this);
            b.AddAttribute(12, "Name", "SfTreeView");
            b.AddAttribute(13, "IsFixed", true);
            b.AddAttribute(14, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenComponent<RefreshableFragment>(20);
            b.AddAttribute(21, "Content", (RenderFragment)RenderTree);
            b.AddComponentReferenceCapture(22, r => body = (RefreshableFragment)r);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
