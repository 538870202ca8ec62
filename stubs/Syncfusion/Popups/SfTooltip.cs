// Stand-in for the Syncfusion package: SfTooltip, a popup text shown over its content on hover, click or on demand.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Popups
{
    public enum Position { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

    public enum Effect { None, FadeIn, FadeOut, FadeZoomIn, FadeZoomOut, ZoomIn, ZoomOut }

    public class TooltipEventArgs
    {
        public bool Cancel { get; set; }
        public string Type { get; set; }
        public bool HasText { get; set; }
        public string Name { get; set; }
    }

    public class TooltipAnimationOptions
    {
        public Effect Effect { get; set; }
        public double Duration { get; set; }
        public double Delay { get; set; }
    }

    public class AnimationModel
    {
        public TooltipAnimationOptions Open { get; set; }
        public TooltipAnimationOptions Close { get; set; }
    }

    public class TooltipAnimationSettings : AnimationModel { }

    public class SfTooltip : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public EventCallback<string> ContentChanged { get; set; }
        [Parameter] public RenderFragment ContentTemplate { get; set; }
        /// <summary>
        /// Target is never read in this stub, so the popup only ever shows over ChildContent,
        /// unlike Syncfusion, which attaches the tooltip to each element inside its content that
        /// matches this selector.
        /// </summary>
        [Parameter] public string Target { get; set; }
        [Parameter] public Position Position { get; set; } = Position.TopCenter;
        /// <summary>"Auto"/"Hover", "Click", "Focus" or "Custom" (opened only through OpenAsync).</summary>
        [Parameter] public string OpensOn { get; set; } = "Auto";
        [Parameter] public bool IsSticky { get; set; }
        [Parameter] public bool ShowTipPointer { get; set; } = true;
        [Parameter] public double CloseDelay { get; set; }
        /// <summary>
        /// OpenDelay is ignored in this stub and the popup opens at once, unlike Syncfusion, which
        /// waits this many milliseconds before opening; CloseDelay is honored in CloseAsync.
        /// </summary>
        [Parameter] public double OpenDelay { get; set; }
        [Parameter] public string Width { get; set; } = "auto";
        [Parameter] public string Height { get; set; } = "auto";
        /// <summary>
        /// Neither animation model is read in this stub, nor the animation argument of OpenAsync
        /// and CloseAsync, so the popup appears and disappears at once, unlike Syncfusion, which
        /// fades it in and out by default.
        /// </summary>
        [Parameter] public AnimationModel AnimationSettings { get; set; }
        [Parameter] public AnimationModel HideAnimation { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<TooltipEventArgs> Closed { get; set; }

        private bool open;

        public async Task OpenAsync(ElementReference? element = null, TooltipAnimationSettings animation = null)
        {
            if (open) return;
            var args = new TooltipEventArgs { Type = "Open", HasText = !string.IsNullOrEmpty(Content) || ContentTemplate != null, Name = "beforeOpen" };
            await OnOpen.InvokeAsync(args);
            if (args.Cancel) return;
            open = true;
            Refresh();
            await Opened.InvokeAsync(new TooltipEventArgs { Type = "Open", HasText = args.HasText, Name = "afterOpen" });
        }

        public async Task CloseAsync(TooltipAnimationSettings animation = null)
        {
            if (!open) return;
            var args = new TooltipEventArgs { Type = "Close", Name = "beforeClose" };
            await OnClose.InvokeAsync(args);
            if (args.Cancel) return;
            if (CloseDelay > 0) await Task.Delay(TimeSpan.FromMilliseconds(CloseDelay));
            open = false;
            Refresh();
            await Closed.InvokeAsync(new TooltipEventArgs { Type = "Close", Name = "afterClose" });
        }

        /// <summary>Opens over its content (the stand-in has one target, whatever element is given).</summary>
        public void Open(object target = null) => _ = OpenAsync();

        public void Close() => _ = CloseAsync();

        /// <summary>
        /// Does nothing in this stub, unlike Syncfusion, which refreshes the tooltip against its
        /// targets.
        /// </summary>
        public Task RefreshAsync() => Task.CompletedTask;

        private string PopupStyle()
        {
            var p = Position.ToString();
            string place;
            if (p.StartsWith("Top")) place = "bottom:100%;margin-bottom:6px;";
            else if (p.StartsWith("Bottom")) place = "top:100%;margin-top:6px;";
            else if (p.StartsWith("Left")) place = "right:100%;top:0;margin-right:6px;";
            else place = "left:100%;top:0;margin-left:6px;";
            if (p.StartsWith("Top") || p.StartsWith("Bottom"))
            {
                place += p.EndsWith("Left") ? "left:0;" : p.EndsWith("Right") ? "right:0;" : "left:50%;transform:translateX(-50%);";
            }
            return "position:absolute;z-index:1200;background:#333;color:#fff;padding:4px 8px;border-radius:4px;font-size:.85em;white-space:normal;"
                + place + (Width == "auto" ? "min-width:8em;" : $"width:{Width};") + (Height == "auto" ? "" : $"height:{Height};");
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var on = (OpensOn ?? "Auto").ToLowerInvariant();
            OpenRoot(b, 0, "div", "e-tooltip", "position:relative;display:inline-block;");
            if (on.Contains("hover") || on == "auto")
            {
                b.AddAttribute(6, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenAsync()));
                if (!IsSticky) b.AddAttribute(7, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseAsync()));
            }
            if (on.Contains("click")) b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => open ? CloseAsync() : OpenAsync()));
            if (on.Contains("focus") || on == "auto")
            {
                b.AddAttribute(9, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, () => OpenAsync()));
                b.AddAttribute(10, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, () => CloseAsync()));
            }
            b.AddContent(11, ChildContent);
            if (open)
            {
                b.OpenElement(20, "div");
                b.AddAttribute(21, "class", "e-tooltip-wrap e-popup e-popup-open" + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
                b.AddAttribute(22, "role", "tooltip");
                b.AddAttribute(23, "style", PopupStyle());
                // A click inside the open popup (on a button it holds) does not reach the opener's toggle.
                b.AddEventStopPropagationAttribute(33, "onclick", true);
                b.OpenElement(24, "div");
                b.AddAttribute(25, "class", "e-tip-content");
                if (ContentTemplate != null) b.AddContent(26, ContentTemplate);
                else b.AddContent(27, Content);
                b.CloseElement();
                if (IsSticky)
                {
                    b.OpenElement(28, "span");
                    b.AddAttribute(29, "class", "e-tooltip-close");
                    b.AddAttribute(30, "style", "cursor:pointer;margin-left:6px;");
                    b.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseAsync()));
                    b.AddContent(32, "×");
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
