// Stand-in for the Syncfusion package: SfCarousel, one slide at a time with previous/next buttons.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>
    /// This stub has no autoplay and no slide animation, so slides change only on a click.
    /// Syncfusion's carousel advances on a timer by default.
    /// </summary>
    public class SfCarousel : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool ShowIndicators { get; set; } = true;
        [Parameter] public int SelectedIndex { get; set; }
        [Parameter] public EventCallback<int> SelectedIndexChanged { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "100%";

        internal readonly List<CarouselItem> Items = new List<CarouselItem>();

        private async Task MoveAsync(int step)
        {
            if (Items.Count == 0) return;
            SelectedIndex = ((SelectedIndex + step) % Items.Count + Items.Count) % Items.Count;
            await SelectedIndexChanged.InvokeAsync(SelectedIndex);
            StateHasChanged();
            foreach (var item in Items) item.Redraw();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-carousel e-lib", $"position:relative;width:{Width};height:{Height};");
            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "e-carousel-items");
            b.OpenComponent<CascadingValue<SfCarousel>>(12);
            b.AddAttribute(13, "Value", this);
            b.AddAttribute(14, "IsFixed", true);
            b.AddAttribute(15, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
            foreach (var (step, label, side) in new[] { (-1, "‹", "left:0;"), (1, "›", "right:0;") })
            {
                b.OpenElement(20, "button");
                b.AddAttribute(21, "type", "button");
                b.AddAttribute(22, "class", step < 0 ? "e-previous" : "e-next");
                b.AddAttribute(23, "style", "position:absolute;top:50%;transform:translateY(-50%);" + side);
                b.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MoveAsync(step)));
                b.AddContent(25, label);
                b.CloseElement();
            }
            if (ShowIndicators)
            {
                b.OpenElement(30, "div");
                b.AddAttribute(31, "class", "e-carousel-indicators");
                b.AddAttribute(32, "style", "text-align:center;");
                for (var i = 0; i < Items.Count; i++)
                {
                    var index = i;
                    b.OpenElement(33, "span");
                    b.AddAttribute(34, "class", "e-indicator-bar" + (i == SelectedIndex ? " e-active" : ""));
                    b.AddAttribute(35, "style", "cursor:pointer;padding:0 3px;");
                    b.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MoveAsync(index - SelectedIndex)));
                    b.AddContent(37, i == SelectedIndex ? "●" : "○");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class CarouselItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfCarousel Carousel { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string CssClass { get; set; }

        internal void Redraw() => _ = InvokeAsync(StateHasChanged);

        protected override void OnInitialized()
        {
            Carousel?.Items.Add(this);
            Carousel?.Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (Carousel != null && Carousel.Items.IndexOf(this) != Carousel.SelectedIndex) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-carousel-item e-active" + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
            b.AddContent(2, ChildContent);
            b.CloseElement();
        }

        public void Dispose() => Carousel?.Items.Remove(this);
    }
}
