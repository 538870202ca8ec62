// Stand-in for the Syncfusion package: SfToolbar and its items (buttons, separators, templates) that raise Clicked.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>
    /// Renders a toolbar that draws its items into Left, Center and Right sections, and passes each
    /// item click to the item's own OnClick, then, unless cancelled, to the toolbar's Clicked and
    /// to ToolbarEvents.Clicked.
    /// </summary>
    public enum ItemType { Button, Separator, Input }

    public enum OverflowMode { Scrollable, Popup, MultiRow, Extended }

    public class SfToolbar : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Width { get; set; } = "auto";
        [Parameter] public string Height { get; set; } = "auto";
        /// <summary>
        /// OverflowMode is accepted but never read here, so items always wrap onto new lines.
        /// Syncfusion's toolbar uses this value to decide how items that do not fit are shown.
        /// </summary>
        [Parameter] public OverflowMode OverflowMode { get; set; }
        [Parameter] public EventCallback<ClickEventArgs> Clicked { get; set; }

        internal ToolbarEvents Events { get; set; }

        internal async Task ClickAsync(ClickEventArgs args)
        {
            await Clicked.InvokeAsync(args);
            if (Events != null) await Events.Clicked.InvokeAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-toolbar e-lib", $"display:flex;align-items:center;gap:4px;flex-wrap:wrap;width:{Width};" + (Height == "auto" ? "" : $"height:{Height};"));
            b.AddAttribute(6, "role", "toolbar");
            var seq = 10;
            // The child tags are drawn once per alignment, each item showing in its own section.
            foreach (var align in new[] { ItemAlign.Left, ItemAlign.Center, ItemAlign.Right })
            {
                b.OpenElement(seq, "div");
                b.AddAttribute(seq + 1, "class", "e-toolbar-items e-tbar-" + align.ToString().ToLowerInvariant());
                b.AddAttribute(seq + 2, "style", "display:flex;align-items:center;gap:4px;" + (align == ItemAlign.Center ? "margin:0 auto;" : align == ItemAlign.Right ? "margin-left:auto;" : ""));
                b.OpenComponent<CascadingValue<ToolbarSection>>(seq + 3);
                b.AddAttribute(seq + 4, "Value", new ToolbarSection(this, align));
                b.AddAttribute(seq + 5, "IsFixed", true);
                b.AddAttribute(seq + 6, "ChildContent", ChildContent);
                b.CloseComponent();
                b.CloseElement();
                seq += 10;
            }
            b.CloseElement();
        }
    }

    /// <summary>The toolbar and the alignment whose items are being drawn.</summary>
    public sealed class ToolbarSection
    {
        internal ToolbarSection(SfToolbar toolbar, ItemAlign align)
        {
            Toolbar = toolbar;
            Align = align;
        }

        internal SfToolbar Toolbar { get; }
        internal ItemAlign Align { get; }
    }

    public class ToolbarItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class ToolbarEvents : ComponentBase
    {
        [CascadingParameter] private ToolbarSection Section { get; set; }
        [Parameter] public EventCallback<ClickEventArgs> Clicked { get; set; }
        /// <summary>
        /// Created is never raised in this stub, whereas Syncfusion raises it once the toolbar has
        /// been created.
        /// </summary>
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet()
        {
            if (Section != null) Section.Toolbar.Events = this;
        }
    }

    public class ToolbarItem : ComponentBase
    {
        [CascadingParameter] private ToolbarSection Section { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string PrefixIcon { get; set; }
        [Parameter] public string SuffixIcon { get; set; }
        [Parameter] public string TooltipText { get; set; }
        [Parameter] public ItemType Type { get; set; }
        [Parameter] public ItemAlign Align { get; set; }
        [Parameter] public RenderFragment Template { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public int TabIndex { get; set; }
        [Parameter] public EventCallback<ClickEventArgs> OnClick { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> HtmlAttributes { get; set; }

        private async Task ClickAsync()
        {
            var args = new ClickEventArgs
            {
                Item = new Grids.ItemModel { Id = Id, Text = Text, TooltipText = TooltipText, PrefixIcon = PrefixIcon, Align = Align, Disabled = Disabled, Visible = Visible }
            };
            await OnClick.InvokeAsync(args);
            if (args.Cancel) return;
            if (Section != null) await Section.Toolbar.ClickAsync(args);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (!Visible || (Section != null && Section.Align != Align)) return;
            b.OpenElement(0, "div");
            if (HtmlAttributes != null) b.AddMultipleAttributes(1, HtmlAttributes);
            b.AddAttribute(2, "id", Id);
            b.AddAttribute(3, "class", "e-toolbar-item" + (Type == ItemType.Separator ? " e-separator" : "") + (Disabled ? " e-overlay" : "") + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass));
            b.AddAttribute(4, "title", TooltipText);
            if (!string.IsNullOrEmpty(Width)) b.AddAttribute(5, "style", $"width:{Width};");
            if (Template != null)
            {
                b.AddContent(6, Template);
            }
            else if (Type == ItemType.Separator)
            {
                b.OpenElement(7, "span");
                b.AddAttribute(8, "style", "display:inline-block;width:1px;height:1.5em;background:#ccc;");
                b.CloseElement();
            }
            else
            {
                b.OpenElement(10, "button");
                b.AddAttribute(11, "type", "button");
                b.AddAttribute(12, "class", "e-tbar-btn e-tbtn-txt e-control e-btn e-lib");
                b.AddAttribute(13, "disabled", Disabled);
                if (TabIndex != 0) b.AddAttribute(14, "tabindex", TabIndex);
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClickAsync));
                if (!string.IsNullOrEmpty(PrefixIcon))
                {
                    b.OpenElement(16, "span");
                    b.AddAttribute(17, "class", "e-icons e-btn-icon " + PrefixIcon);
                    b.CloseElement();
                }
                b.OpenElement(18, "span");
                b.AddAttribute(19, "class", "e-tbar-btn-text");
                b.AddContent(20, Text);
                b.CloseElement();
                if (!string.IsNullOrEmpty(SuffixIcon))
                {
                    b.OpenElement(21, "span");
                    b.AddAttribute(22, "class", "e-icons e-btn-icon " + SuffixIcon);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }
}
