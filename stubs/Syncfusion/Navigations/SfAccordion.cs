// Stand-in for the Syncfusion package: SfAccordion, headers that expand and collapse their content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    public enum ExpandMode { Single, Multiple }

    public class ExpandEventArgs
    {
        public AccordionItem Item { get; set; }
        public int Index { get; set; }
        public bool IsExpanded { get; set; }
        public bool Cancel { get; set; }
    }

    public class SfAccordion : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public ExpandMode ExpandMode { get; set; } = ExpandMode.Multiple;
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public EventCallback<ExpandEventArgs> Expanding { get; set; }
        [Parameter] public EventCallback<ExpandEventArgs> Expanded { get; set; }

        internal readonly List<AccordionItem> Items = new List<AccordionItem>();
        internal readonly HashSet<AccordionItem> Open = new HashSet<AccordionItem>();

        internal async Task ToggleAsync(AccordionItem item)
        {
            var expand = !Open.Contains(item);
            var args = new ExpandEventArgs { Item = item, Index = Items.IndexOf(item), IsExpanded = expand };
            await Expanding.InvokeAsync(args);
            if (args.Cancel) return;
            if (expand)
            {
                if (ExpandMode == ExpandMode.Single) Open.Clear();
                Open.Add(item);
            }
            else Open.Remove(item);
            StateHasChanged();
            foreach (var each in Items) each.Redraw();
            await Expanded.InvokeAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-accordion e-lib", $"width:{Width};" + (Height == "auto" ? "" : $"height:{Height};"));
            b.OpenComponent<CascadingValue<SfAccordion>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }
    }

    public class AccordionItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class AccordionItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfAccordion Accordion { get; set; }
        [Parameter] public string Header { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        [Parameter] public bool Expanded { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string IconCss { get; set; }
        [Parameter] public string CssClass { get; set; }

        private bool? lastExpanded;

        internal void Redraw() => _ = InvokeAsync(StateHasChanged);

        protected override void OnInitialized() => Accordion?.Items.Add(this);

        protected override void OnParametersSet()
        {
            if (Accordion == null || lastExpanded == Expanded) return;
            lastExpanded = Expanded;
            if (Expanded)
            {
                if (Accordion.ExpandMode == ExpandMode.Single) Accordion.Open.Clear();
                Accordion.Open.Add(this);
            }
            else Accordion.Open.Remove(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            var open = Accordion?.Open.Contains(this) ?? Expanded;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-acrdn-item" + (open ? " e-select e-selected e-expand-state" : "") + (Disabled ? " e-overlay" : "") + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
            b.OpenElement(2, "div");
            b.AddAttribute(3, "class", "e-acrdn-header");
            b.AddAttribute(4, "role", "button");
            b.AddAttribute(5, "aria-expanded", open ? "true" : "false");
            b.AddAttribute(6, "style", "cursor:pointer;padding:6px 8px;border-bottom:1px solid #eee;display:flex;align-items:center;gap:6px;");
            if (!Disabled && Accordion != null) b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Accordion.ToggleAsync(this)));
            if (!string.IsNullOrEmpty(IconCss))
            {
                b.OpenElement(8, "span");
                b.AddAttribute(9, "class", "e-acrdn-header-icon " + IconCss);
                b.CloseElement();
            }
            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "e-acrdn-header-content");
            if (HeaderTemplate != null) b.AddContent(12, HeaderTemplate);
            else b.AddContent(13, Header);
            b.CloseElement();
            b.OpenElement(14, "span");
            b.AddAttribute(15, "class", "e-toggle-icon");
            b.AddAttribute(16, "style", "margin-left:auto;");
            b.AddContent(17, open ? "▴" : "▾");
            b.CloseElement();
            b.CloseElement();
            if (open)
            {
                b.OpenElement(20, "div");
                b.AddAttribute(21, "class", "e-acrdn-panel");
                b.OpenElement(22, "div");
                b.AddAttribute(23, "class", "e-acrdn-content");
                b.AddAttribute(24, "style", "padding:6px 8px;");
                if (ContentTemplate != null) b.AddContent(25, ContentTemplate);
                else b.AddContent(26, Content);
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
        }

        public void Dispose() => Accordion?.Items.Remove(this);
    }

    /// <summary>The expand and collapse animation (the stand-in expands at once).</summary>
    public class AccordionAnimationSettings : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class AccordionAnimationExpand : ComponentBase
    {
        /// <summary>
        /// Effect, Duration and Easing are accepted but never read, and this element draws nothing.
        /// Syncfusion's accordion uses them to animate expanding and collapsing.
        /// </summary>
        [Parameter] public AnimationEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; }
        [Parameter] public string Easing { get; set; }
    }

    public class AccordionAnimationCollapse : AccordionAnimationExpand { }
}
