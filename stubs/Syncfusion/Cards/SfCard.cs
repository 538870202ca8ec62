// Stand-in for the Syncfusion package: SfCard and its header, content and footer parts.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Cards
{
    public enum CardOrientation { Vertical, Horizontal }

    public enum Alignment { Left, Center, Right }

    /// <summary>Renders a block element with the given class around the child content.</summary>
    public abstract class CardPart : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        protected abstract string PartClass { get; }

        protected virtual void RenderInner(RenderTreeBuilder b) => b.AddContent(10, ChildContent);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", PartClass);
            RenderInner(b);
            b.CloseElement();
        }
    }

    public class SfCard : CardPart
    {
        [Parameter] public CardOrientation Orientation { get; set; }
        protected override string PartClass => "e-card" + (Orientation == CardOrientation.Horizontal ? " e-card-horizontal" : "");
    }

    public class CardHeader : CardPart
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public string SubTitle { get; set; }
        [Parameter] public string ImageUrl { get; set; }
        protected override string PartClass => "e-card-header";

        protected override void RenderInner(RenderTreeBuilder b)
        {
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                b.OpenElement(10, "div");
                b.AddAttribute(11, "class", "e-card-header-image");
                b.AddAttribute(12, "style", $"background-image:url('{ImageUrl}')");
                b.CloseElement();
            }
            if (!string.IsNullOrEmpty(Title) || !string.IsNullOrEmpty(SubTitle))
            {
                b.OpenElement(13, "div");
                b.AddAttribute(14, "class", "e-card-header-caption");
                if (!string.IsNullOrEmpty(Title))
                {
                    b.OpenElement(15, "div");
                    b.AddAttribute(16, "class", "e-card-header-title");
                    b.AddContent(17, Title);
                    b.CloseElement();
                }
                if (!string.IsNullOrEmpty(SubTitle))
                {
                    b.OpenElement(18, "div");
                    b.AddAttribute(19, "class", "e-card-sub-title");
                    b.AddContent(20, SubTitle);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.AddContent(21, ChildContent);
        }
    }

    public class CardContent : CardPart
    {
        [Parameter] public string Content { get; set; }
        protected override string PartClass => "e-card-content";

        protected override void RenderInner(RenderTreeBuilder b)
        {
            b.AddContent(10, Content);
            b.AddContent(11, ChildContent);
        }
    }

    public class CardFooter : CardPart
    {
        [Parameter] public Alignment Alignment { get; set; }
        protected override string PartClass => "e-card-actions";
    }

    public class CardFooterContent : CardPart
    {
        protected override string PartClass => "e-card-footer-content";
    }

    public class CardImage : CardPart
    {
        [Parameter] public string Image { get; set; }
        [Parameter] public string Title { get; set; }
        protected override string PartClass => "e-card-image";

        protected override void RenderInner(RenderTreeBuilder b)
        {
            if (!string.IsNullOrEmpty(Image))
            {
                b.OpenElement(10, "img");
                b.AddAttribute(11, "src", Image);
                // The image title is used here only as the img alt text, while the real CardImage
                // also shows Title as a caption laid over the image.
                b.AddAttribute(12, "alt", Title);
                b.CloseElement();
            }
            b.AddContent(13, ChildContent);
        }
    }
}
