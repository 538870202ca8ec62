// Stand-in for the Syncfusion package: SfTab, a strip of tab headers over the selected tab's content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>When tab contents are drawn: Dynamic only the selected one, Init all at once (hidden), Demand each once visited.</summary>
    public enum ContentLoad { Dynamic, Init, Demand }

    public class SelectingEventArgs
    {
        public int SelectingIndex { get; set; }
        public int PreviousIndex { get; set; }
        /// <summary>
        /// IsSwiped is always false in this stub, which has no swipe handling. Syncfusion sets it
        /// when a tab is changed by swiping.
        /// </summary>
        public bool IsSwiped { get; set; }
        public bool Cancel { get; set; }
    }

    public class SelectEventArgs
    {
        public int SelectedIndex { get; set; }
        public int PreviousIndex { get; set; }
        public bool IsSwiped { get; set; }
        public bool IsInteracted { get; set; }
        public bool Cancel { get; set; }
    }

    public class SfTab : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "SelectedItem" };

        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public int SelectedItem { get; set; }
        [Parameter] public EventCallback<int> SelectedItemChanged { get; set; }
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public ContentLoad LoadOn { get; set; }
        /// <summary>
        /// OverflowMode is never read, so headers always wrap onto more lines. Syncfusion's tab
        /// strip scrolls its headers instead.
        /// </summary>
        [Parameter] public OverflowMode OverflowMode { get; set; }
        /// <summary>
        /// ShowCloseButton is never read, so no close icon is ever drawn, unlike Syncfusion, which
        /// adds one to each header when this is true.
        /// </summary>
        [Parameter] public bool ShowCloseButton { get; set; }

        internal TabEvents Events { get; set; }
        internal readonly List<TabItem> Items = new List<TabItem>();
        internal readonly HashSet<TabItem> Visited = new HashSet<TabItem>();
        private RefreshableFragment header;

        internal void Register(TabItem item)
        {
            if (!Items.Contains(item)) Items.Add(item);
            header?.Update();
        }

        internal void Unregister(TabItem item)
        {
            Items.Remove(item);
            Visited.Remove(item);
            header?.Update();
        }

        internal void HeaderChanged() => header?.Update();

        private int shownItem = -1;

        protected override void OnParametersSet()
        {
            if (shownItem == SelectedItem) return;
            shownItem = SelectedItem;
            foreach (var item in Items) item.Redraw();
        }

        internal bool IsSelected(TabItem item) => Items.IndexOf(item) == SelectedItem;

        /// <summary>Selects the tab at index, asking the Selecting handler first.</summary>
        public async Task SelectAsync(int index)
        {
            if (index < 0 || index >= Items.Count || index == SelectedItem) return;
            var selecting = new SelectingEventArgs { SelectingIndex = index, PreviousIndex = SelectedItem };
            if (Events != null) await Events.Selecting.InvokeAsync(selecting);
            if (selecting.Cancel) return;
            var previous = SelectedItem;
            SelectedItem = index;
            await SelectedItemChanged.InvokeAsync(index);
            if (Events != null) await Events.Selected.InvokeAsync(new SelectEventArgs { SelectedIndex = index, PreviousIndex = previous, IsInteracted = true });
            shownItem = index;
            StateHasChanged();
            foreach (var item in Items) item.Redraw();
        }

        public Task SelectAsync(int index, bool isInteracted) => SelectAsync(index);

        public Task RefreshAsync()
        {
            StateHasChanged();
            return Task.CompletedTask;
        }

        private void RenderHeaders(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-tab-header e-toolbar");
            b.AddAttribute(2, "role", "tablist");
            b.AddAttribute(3, "style", "display:flex;flex-wrap:wrap;border-bottom:1px solid #ddd;");
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                var index = i;
                if (!item.Visible) continue;
                var active = index == SelectedItem;
                b.OpenElement(10, "div");
                b.SetKey(item);
                b.AddAttribute(11, "class", "e-toolbar-item" + (active ? " e-active" : "") + (item.Disabled ? " e-disable" : ""));
                b.AddAttribute(12, "role", "tab");
                b.AddAttribute(13, "aria-selected", active ? "true" : "false");
                b.AddAttribute(14, "style", "padding:6px 12px;cursor:pointer;" + (active ? "border-bottom:2px solid #e3165b;font-weight:bold;" : ""));
                if (!item.Disabled) b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectAsync(index)));
                b.OpenElement(16, "div");
                b.AddAttribute(17, "class", "e-tab-wrap");
                if (item.HeaderTemplate != null) b.AddContent(18, item.HeaderTemplate);
                else
                {
                    b.OpenElement(19, "div");
                    b.AddAttribute(20, "class", "e-tab-text");
                    b.AddContent(21, item.Header?.Text);
                    b.CloseElement();
                }
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-tab e-lib", $"width:{Width};" + (Height == "auto" ? "" : $"height:{Height};"));
            b.OpenComponent<RefreshableFragment>(10);
            b.AddAttribute(11, "Content", (RenderFragment)RenderHeaders);
            b.AddComponentReferenceCapture(12, r => header = (RefreshableFragment)r);
            b.CloseComponent();
            b.OpenElement(20, "div");
            b.AddAttribute(21, "class", "e-content");
            b.OpenComponent<CascadingValue<SfTab>>(22);
            b.AddAttribute(23, "Value", this);
            b.AddAttribute(24, "IsFixed", true);
            b.AddAttribute(25, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class TabItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    /// <summary>A tab: its header (HeaderTemplate or a TabHeader tag) and its content, drawn in place while selected.</summary>
    public class TabItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfTab Tab { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public TabHeader Header { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string CssClass { get; set; }

        internal void Redraw() => _ = InvokeAsync(StateHasChanged);

        internal void SetHeader(TabHeader header)
        {
            Header = header;
            Tab?.HeaderChanged();
        }

        protected override void OnInitialized() => Tab?.Register(this);

        protected override void OnParametersSet() => Tab?.HeaderChanged();

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<TabItem>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            if (Tab == null) return;
            var selected = Tab.IsSelected(this);
            if (selected) Tab.Visited.Add(this);
            var draw = selected || Tab.LoadOn == ContentLoad.Init || (Tab.LoadOn == ContentLoad.Demand && Tab.Visited.Contains(this));
            if (!draw) return;
            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "e-item" + (selected ? " e-active" : "") + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
            b.AddAttribute(12, "role", "tabpanel");
            if (!selected) b.AddAttribute(13, "style", "display:none;");
            if (ContentTemplate != null) b.AddContent(14, ContentTemplate);
            else b.AddContent(15, Content);
            b.CloseElement();
        }

        public void Dispose() => Tab?.Unregister(this);
    }

    /// <summary>A tab's header text.</summary>
    public class TabHeader : ComponentBase
    {
        [CascadingParameter] private TabItem Item { get; set; }
        [Parameter] public string Text { get; set; }
        /// <summary>
        /// IconCss is never drawn in this stub. Syncfusion shows the icon beside the header text.
        /// </summary>
        [Parameter] public string IconCss { get; set; }

        protected override void OnParametersSet() => Item?.SetHeader(this);
    }

    public class TabEvents : ComponentBase
    {
        [CascadingParameter] private SfTab Tab { get; set; }
        [Parameter] public EventCallback<SelectingEventArgs> Selecting { get; set; }
        [Parameter] public EventCallback<SelectEventArgs> Selected { get; set; }
        /// <summary>
        /// Created is never invoked by this stub, unlike Syncfusion, which raises it once the tab
        /// has rendered.
        /// </summary>
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet()
        {
            if (Tab != null) Tab.Events = this;
        }
    }

    /// <summary>The tab switch animation (the stand-in switches at once).</summary>
    public class TabAnimationSettings : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class TabAnimationNext : ComponentBase
    {
        [Parameter] public AnimationEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; }
        [Parameter] public string Easing { get; set; }
    }

    public class TabAnimationPrevious : TabAnimationNext { }

    public class TabAnimation : TabAnimationNext { }
}
