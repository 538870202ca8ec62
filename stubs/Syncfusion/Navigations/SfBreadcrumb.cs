// Stand-in for the Syncfusion package: SfBreadcrumb, a trail of links.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    public enum BreadcrumbOverflowMode { Hidden, Collapsed, Menu, Wrap, Scroll, None, Popup }

    public class BreadcrumbClickedEventArgs
    {
        public BreadcrumbItem Item { get; set; }
        public bool Cancel { get; set; }
    }

    public class SfBreadcrumb : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public BreadcrumbOverflowMode OverflowMode { get; set; }
        [Parameter] public bool EnableNavigation { get; set; } = true;
        [Parameter] public string SeparatorTemplateText { get; set; } = "/";
        [Parameter] public EventCallback<BreadcrumbClickedEventArgs> ItemClicked { get; set; }

        internal readonly List<BreadcrumbItem> Items = new List<BreadcrumbItem>();

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Only Scroll changes anything in this stub. Every other overflow mode wraps all items
            // onto more lines, whereas Syncfusion hides or collapses the items that don't fit.
            OpenRoot(b, 0, "nav", "e-control e-breadcrumb e-lib", OverflowMode == BreadcrumbOverflowMode.Scroll ? "overflow-x:auto;" : null);
            b.AddAttribute(6, "aria-label", "breadcrumb");
            b.OpenElement(10, "ol");
            b.AddAttribute(11, "class", "e-breadcrumb-first-ol");
            b.AddAttribute(12, "style", "display:flex;flex-wrap:" + (OverflowMode == BreadcrumbOverflowMode.Scroll ? "nowrap" : "wrap") + ";list-style:none;margin:0;padding:0;gap:4px;");
            b.OpenComponent<CascadingValue<SfBreadcrumb>>(13);
            b.AddAttribute(14, "Value", this);
            b.AddAttribute(15, "IsFixed", true);
            b.AddAttribute(16, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class BreadcrumbItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class BreadcrumbItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfBreadcrumb Breadcrumb { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Url { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public bool Disabled { get; set; }

        internal void Redraw() => _ = InvokeAsync(StateHasChanged);

        protected override void OnInitialized()
        {
            if (Breadcrumb == null) return;
            Breadcrumb.Items.Add(this);
            // The item before it is no longer the last one (its class and the separator depend on that).
            foreach (var item in Breadcrumb.Items) item.Redraw();
        }

        private async Task ClickAsync(MouseEventArgs e)
        {
            if (Breadcrumb != null) await Breadcrumb.ItemClicked.InvokeAsync(new BreadcrumbClickedEventArgs { Item = this });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var index = Breadcrumb?.Items.IndexOf(this) ?? 0;
            if (index > 0)
            {
                b.OpenElement(0, "li");
                b.AddAttribute(1, "class", "e-breadcrumb-separator");
                b.AddContent(2, Breadcrumb.SeparatorTemplateText);
                b.CloseElement();
            }
            var last = Breadcrumb != null && index == Breadcrumb.Items.Count - 1;
            b.OpenElement(10, "li");
            b.AddAttribute(11, "class", "e-breadcrumb-item" + (last ? " e-active" : "") + (Disabled ? " e-disabled" : ""));
            var link = !string.IsNullOrEmpty(Url) && !Disabled && (Breadcrumb?.EnableNavigation ?? true);
            b.OpenElement(12, link ? "a" : "span");
            b.AddAttribute(13, "class", "e-breadcrumb-text");
            if (link) b.AddAttribute(14, "href", Url);
            b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClickAsync));
            if (!string.IsNullOrEmpty(IconCss))
            {
                b.OpenElement(16, "span");
                b.AddAttribute(17, "class", "e-breadcrumb-icon " + IconCss);
                b.CloseElement();
            }
            b.AddContent(18, Text);
            b.CloseElement();
            b.CloseElement();
        }

        public void Dispose() => Breadcrumb?.Items.Remove(this);
    }
}
