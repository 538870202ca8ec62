// Stand-in for the Syncfusion package: SfDialog, a (modal) window showing its header, content and footer while Visible.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>
    /// Visible drives the dialog. Opening and closing through ShowAsync, HideAsync, the close icon
    /// or Escape first raise the before-events, which may cancel, and then update Visible,
    /// VisibleChanged and the after-events. Child tags reach the dialog through a cascading value
    /// to register events, templates and position, and each new registration re-renders it.
    /// </summary>
    public enum DialogEffect { None, Fade, FadeZoom, FlipLeftDown, FlipLeftUp, FlipRightDown, FlipRightUp, FlipXDown, FlipXUp, FlipYLeft, FlipYRight, SlideBottom, SlideLeft, SlideRight, SlideTop, Zoom }

    public class BeforeOpenEventArgs
    {
        public bool Cancel { get; set; }
        public string MaxHeight { get; set; }
    }

    public class OpenEventArgs
    {
        public bool Cancel { get; set; }
        public bool PreventFocus { get; set; }
        public string Name { get; set; } = "Opened";
    }

    public class BeforeCloseEventArgs
    {
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
        /// <summary>What closed it: "Close Icon", "Escape", "User Action".</summary>
        public string ClosedBy { get; set; }
    }

    public class CloseEventArgs
    {
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
        public string ClosedBy { get; set; }
        public string Name { get; set; } = "Closed";
    }

    public class OverlayModalClickEventArgs
    {
        public bool PreventFocus { get; set; }
    }

    public class SfDialog : SfStandInComponent
    {
        protected override string[] StateParameters => new[] { "Visible" };

        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Header { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public bool ShowCloseIcon { get; set; }
        [Parameter] public bool IsModal { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string Height { get; set; } = "auto";
        [Parameter] public string MinHeight { get; set; }
        [Parameter] public string MaxHeight { get; set; }
        /// <summary>
        /// Target is never read in this stub, which always covers the whole page, while
        /// Syncfusion's dialog is placed within the Target element.
        /// </summary>
        [Parameter] public string Target { get; set; }
        /// <summary>
        /// Dragging and resizing are not offered in this stub, though Syncfusion's dialog allows
        /// both when these are set.
        /// </summary>
        [Parameter] public bool AllowDragging { get; set; }
        [Parameter] public bool EnableResize { get; set; }
        [Parameter] public bool CloseOnEscape { get; set; } = true;
        [Parameter] public bool AllowPrerender { get; set; }
        [Parameter] public bool MaximizeOnMaximizeIconClick { get; set; }
        [Parameter] public double ZIndex { get; set; } = 1000;

        internal DialogEvents Events { get; set; }
        internal (string X, string Y) Position { get; private set; }
        private bool hasHeaderTemplate;
        private bool hasFooterTemplate;
        private bool announceOpen;
        private bool wasVisible;

        internal void SetTemplates(bool header, bool footer)
        {
            if (header == hasHeaderTemplate && footer == hasFooterTemplate) return;
            hasHeaderTemplate = header;
            hasFooterTemplate = footer;
            Refresh();
        }

        internal bool HasFooterTemplate => hasFooterTemplate;

        internal void SetPosition(string x, string y)
        {
            if (Position == (x, y)) return;
            Position = (x, y);
            Refresh();
        }

        protected override async Task OnParametersSetAsync()
        {
            if (Visible && !wasVisible)
            {
                var before = new BeforeOpenEventArgs { MaxHeight = MaxHeight };
                // Cancel set by OnOpen is ignored when Visible turns true from outside, unlike
                // ShowAsync below and unlike Syncfusion's dialog, which then stays closed.
                if (Events != null) await Events.OnOpen.InvokeAsync(before);
                announceOpen = true;
            }
            if (!Visible && wasVisible && Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs { ClosedBy = "User Action" });
            wasVisible = Visible;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (announceOpen && Visible)
            {
                announceOpen = false;
                if (Events != null) await Events.Opened.InvokeAsync(new OpenEventArgs());
            }
        }

        /// <summary>
        /// isFullScreen is ignored here, while Syncfusion's dialog opens full-screen when it is
        /// true.
        /// </summary>
        public async Task ShowAsync(bool? isFullScreen = null)
        {
            if (Visible) return;
            var before = new BeforeOpenEventArgs { MaxHeight = MaxHeight };
            if (Events != null) await Events.OnOpen.InvokeAsync(before);
            if (before.Cancel) return;
            Visible = true;
            wasVisible = true;
            announceOpen = true;
            await VisibleChanged.InvokeAsync(true);
            Refresh();
        }

        public Task HideAsync() => CloseAsync("User Action", false);

        internal async Task CloseAsync(string by, bool interacted)
        {
            if (!Visible) return;
            var before = new BeforeCloseEventArgs { ClosedBy = by, IsInteracted = interacted };
            if (Events != null) await Events.OnClose.InvokeAsync(before);
            if (before.Cancel) return;
            Visible = false;
            wasVisible = false;
            await VisibleChanged.InvokeAsync(false);
            if (Events != null) await Events.Closed.InvokeAsync(new CloseEventArgs { ClosedBy = by, IsInteracted = interacted });
            Refresh();
        }

        internal void RenderCloseIcon(RenderTreeBuilder b, int seq)
        {
            if (!ShowCloseIcon) return;
            b.OpenElement(seq, "button");
            b.AddAttribute(seq + 1, "type", "button");
            b.AddAttribute(seq + 2, "class", "e-dlg-closeicon-btn e-control e-btn e-flat e-icon-btn");
            b.AddAttribute(seq + 3, "title", "Close");
            b.AddAttribute(seq + 4, "aria-label", "Close");
            b.AddAttribute(seq + 5, "style", "margin-left:auto;border:none;background:none;cursor:pointer;font-size:1.2em;");
            b.AddAttribute(seq + 6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseAsync("Close Icon", true)));
            b.AddContent(seq + 7, "×");
            b.CloseElement();
        }

        internal static void OpenSection(RenderTreeBuilder b, int seq, string cls, int order, string extra = "")
        {
            b.OpenElement(seq, "div");
            b.AddAttribute(seq + 1, "class", cls);
            b.AddAttribute(seq + 2, "style", $"order:{order};{extra}");
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible && !AllowPrerender) return;
            var align = Position.Y?.ToLowerInvariant() switch { "top" => "flex-start", "bottom" => "flex-end", _ => "center" };
            var justify = Position.X?.ToLowerInvariant() switch { "left" => "flex-start", "right" => "flex-end", _ => "center" };
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-dlg-container" + (IsModal ? " e-dlg-modal" : ""));
            b.AddAttribute(2, "style", $"position:fixed;inset:0;z-index:{ZIndex};display:{(Visible ? "flex" : "none")};align-items:{align};justify-content:{justify};"
                + (IsModal ? "" : "pointer-events:none;"));
            b.AddAttribute(3, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, async e =>
            {
                if (CloseOnEscape && e.Key == "Escape") await CloseAsync("Escape", true);
            }));
            if (IsModal)
            {
                b.OpenElement(4, "div");
                b.AddAttribute(5, "class", "e-dlg-overlay");
                b.AddAttribute(6, "style", "position:fixed;inset:0;background:rgba(0,0,0,0.4);");
                b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    if (Events != null) await Events.OnOverlayModalClick.InvokeAsync(new OverlayModalClickEventArgs());
                }));
                b.CloseElement();
            }
            OpenRoot(b, 10, "div", "e-control e-dialog e-lib e-popup" + (Visible ? " e-popup-open" : " e-popup-close"),
                $"position:relative;pointer-events:auto;display:flex;flex-direction:column;background:#fff;box-shadow:0 4px 16px rgba(0,0,0,.3);border-radius:4px;"
                + $"width:{Width ?? "100%"};max-width:100vw;height:{Height ?? "auto"};max-height:{MaxHeight ?? "95vh"};"
                + (string.IsNullOrEmpty(MinHeight) ? "" : $"min-height:{MinHeight};"));
            b.AddAttribute(16, "role", "dialog");
            b.AddAttribute(17, "aria-modal", IsModal ? "true" : "false");
            b.AddAttribute(18, "tabindex", "-1");
            if (!hasHeaderTemplate && (!string.IsNullOrEmpty(Header) || ShowCloseIcon))
            {
                OpenSection(b, 20, "e-dlg-header-content", 0, "display:flex;align-items:center;padding:8px 12px;border-bottom:1px solid #eee;");
                b.OpenElement(23, "div");
                b.AddAttribute(24, "class", "e-dlg-header");
                b.AddContent(25, Header);
                b.CloseElement();
                RenderCloseIcon(b, 26);
                b.CloseElement();
            }
            if (!string.IsNullOrEmpty(Content))
            {
                OpenSection(b, 40, "e-dlg-content", 1, "padding:12px;overflow:auto;");
                b.AddContent(43, Content);
                b.CloseElement();
            }
            if (Visible)
            {
                b.OpenComponent<CascadingValue<SfDialog>>(50);
                b.AddAttribute(51, "Value", this);
                b.AddAttribute(52, "IsFixed", true);
                b.AddAttribute(53, "ChildContent", ChildContent);
                b.CloseComponent();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }

    /// <summary>The dialog's header, content and footer, drawn in place inside the dialog.</summary>
    public class DialogTemplates : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment Content { get; set; }
        [Parameter] public RenderFragment FooterTemplate { get; set; }
        /// <summary>The footer buttons, given as a template beside Header and Content.</summary>
        [Parameter] public RenderFragment DialogButtons { get; set; }
        /// <summary>Other tags (the footer buttons) placed inside the templates tag.</summary>
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnParametersSet() => Dialog?.SetTemplates(Header != null, FooterTemplate != null);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (Header != null)
            {
                SfDialog.OpenSection(b, 0, "e-dlg-header-content", 0, "display:flex;align-items:center;padding:8px 12px;border-bottom:1px solid #eee;");
                b.OpenElement(3, "div");
                b.AddAttribute(4, "class", "e-dlg-header");
                b.AddContent(5, Header);
                b.CloseElement();
                Dialog?.RenderCloseIcon(b, 6);
                b.CloseElement();
            }
            if (Content != null)
            {
                SfDialog.OpenSection(b, 20, "e-dlg-content", 1, "padding:12px;overflow:auto;flex:1 1 auto;");
                b.AddContent(23, Content);
                b.CloseElement();
            }
            if (FooterTemplate != null)
            {
                SfDialog.OpenSection(b, 30, "e-footer-content", 2, "padding:8px 12px;border-top:1px solid #eee;");
                b.AddContent(33, FooterTemplate);
                b.CloseElement();
            }
            if (DialogButtons != null)
            {
                SfDialog.OpenSection(b, 34, "e-footer-content", 3, "padding:8px 12px;display:flex;gap:6px;justify-content:flex-end;");
                b.AddContent(37, DialogButtons);
                b.CloseElement();
            }
            b.AddContent(40, ChildContent);
        }
    }

    /// <summary>The footer buttons.</summary>
    public class DialogButtons : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            SfDialog.OpenSection(b, 0, "e-footer-content", 3, "padding:8px 12px;display:flex;gap:6px;justify-content:flex-end;");
            b.AddContent(3, ChildContent);
            b.CloseElement();
        }
    }

    public class DialogButton : SfStandInComponent
    {
        [Parameter] public string Content { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool IsPrimary { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public string Type { get; set; } = "button";
        [Parameter] public bool IsFlat { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "button", "e-control e-btn e-lib" + (IsPrimary ? " e-primary" : "") + (IsFlat ? " e-flat" : ""));
            b.AddAttribute(6, "type", Type);
            b.AddAttribute(7, "disabled", Disabled);
            b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async e =>
            {
                await OnClick.InvokeAsync(e);
                await InvokeAttributeAsync("onclick", e);
            }));
            if (!string.IsNullOrEmpty(IconCss))
            {
                b.OpenElement(10, "span");
                b.AddAttribute(11, "class", "e-btn-icon " + IconCss);
                b.CloseElement();
            }
            if (ChildContent != null) b.AddContent(12, ChildContent);
            else b.AddContent(13, Content);
            b.CloseElement();
        }
    }

    /// <summary>
    /// Created and Destroyed are never raised in this stub, while Syncfusion's dialog raises them
    /// after it is first rendered and when it is removed.
    /// </summary>
    public class DialogEvents : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public EventCallback<BeforeOpenEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<OpenEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<BeforeCloseEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<CloseEventArgs> Closed { get; set; }
        [Parameter] public EventCallback<OverlayModalClickEventArgs> OnOverlayModalClick { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<object> Destroyed { get; set; }

        protected override void OnParametersSet()
        {
            if (Dialog != null) Dialog.Events = this;
        }
    }

    /// <summary>Where the dialog sits: X left/center/right, Y top/center/bottom.</summary>
    public class DialogPositionData : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public string X { get; set; }
        [Parameter] public string Y { get; set; }

        protected override void OnParametersSet()
        {
            Dialog?.SetPosition(X, Y);
        }
    }

    /// <summary>
    /// These settings are ignored: this stub shows and hides the dialog at once, while Syncfusion's
    /// dialog animates with the given effect, duration and delay.
    /// </summary>
    public class DialogAnimationSettings : ComponentBase
    {
        [Parameter] public DialogEffect Effect { get; set; }
        [Parameter] public double Duration { get; set; } = 400;
        [Parameter] public double Delay { get; set; }
    }
}
