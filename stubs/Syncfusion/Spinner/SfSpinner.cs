// Stand-in for the Syncfusion package: SfSpinner, a busy indicator shown while Visible.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Spinner
{
    public enum SpinnerType { Material, Material3, Fabric, Bootstrap, Bootstrap4, Bootstrap5, HighContrast, Tailwind, Fluent, Fluent2, Content }

    public class SfSpinner : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Visible" };

        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string Label { get; set; }
        /// <summary>
        /// Type is read nowhere in this stub, so every spinner draws the same SVG ring whatever its
        /// type; in Syncfusion the type chooses how the spinner looks.
        /// </summary>
        [Parameter] public SpinnerType Type { get; set; }
        [Parameter] public string Size { get; set; }
        [Parameter] public double ZIndex { get; set; } = 1000;
        [Parameter] public bool ShowCaption { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }

        public async Task ShowAsync()
        {
            Visible = true;
            await VisibleChanged.InvokeAsync(true);
            Refresh();
        }

        public async Task HideAsync()
        {
            Visible = false;
            await VisibleChanged.InvokeAsync(false);
            Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible) return;
            var size = string.IsNullOrEmpty(Size) ? "36" : Size;
            OpenRoot(b, 0, "div", "e-spinner-pane e-spin-show", $"position:absolute;inset:0;z-index:{ZIndex};display:flex;flex-direction:column;align-items:center;justify-content:center;background:rgba(255,255,255,.5);");
            b.AddAttribute(6, "role", "progressbar");
            b.AddAttribute(7, "aria-busy", "true");
            if (ChildContent != null) b.AddContent(8, ChildContent);
            else
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-spinner-inner");
                b.AddMarkupContent(12, $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 50 50\"><circle cx=\"25\" cy=\"25\" r=\"20\" fill=\"none\" stroke=\"#e3165b\" stroke-width=\"4\" stroke-dasharray=\"90 40\"><animateTransform attributeName=\"transform\" type=\"rotate\" from=\"0 25 25\" to=\"360 25 25\" dur=\"1s\" repeatCount=\"indefinite\"/></circle></svg>");
                b.CloseElement();
            }
            if (ShowCaption && !string.IsNullOrEmpty(Label))
            {
                b.OpenElement(20, "div");
                b.AddAttribute(21, "class", "e-spin-label");
                b.AddContent(22, Label);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
