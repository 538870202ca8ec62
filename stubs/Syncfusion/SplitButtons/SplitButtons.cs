// Stand-in for the Syncfusion package: SfDropDownButton and SfSplitButton, buttons with a popup menu of items.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Raised when a menu item is chosen.</summary>
    public class MenuEventArgs
    {
        /// <summary>
        /// Syncfusion's MenuEventArgs also carries the item's Element and the browser Event, but
        /// this stub sets only Item and Name.
        /// </summary>
        public DropDownMenuItem Item { get; set; }
        public string Name { get; set; } = "ItemSelected";
    }

    /// <summary>
    /// Only Cancel is kept in this stub, while Syncfusion's version also gives the popup Element,
    /// the menu Items and the browser Event.
    /// </summary>
    public class BeforeOpenCloseMenuEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class DropDownMenuItems : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class DropDownMenuItem : ComponentBase
    {
        [CascadingParameter] private DropDownButtonBase Menu { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public string Url { get; set; }
        [Parameter] public bool Separator { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> HtmlAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Drawn whether open or not: the menu list around it is hidden while closed.
            if (Menu == null) return;
            b.OpenElement(0, "li");
            if (HtmlAttributes != null) b.AddMultipleAttributes(1, HtmlAttributes);
            b.AddAttribute(2, "id", Id);
            b.AddAttribute(3, "class", Separator ? "e-separator" : "e-item" + (Disabled ? " e-disabled" : ""));
            b.AddAttribute(4, "role", "menuitem");
            b.AddAttribute(5, "style", Separator ? "border-top:1px solid #ddd;margin:2px 0;" : "padding:4px 12px;cursor:pointer;white-space:nowrap;");
            if (!Separator && !Disabled)
            {
                b.AddAttribute(6, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => Menu.SelectAsync(this)));
                b.AddEventPreventDefaultAttribute(7, "onmousedown", true);
            }
            if (!string.IsNullOrEmpty(IconCss))
            {
                b.OpenElement(8, "span");
                b.AddAttribute(9, "class", "e-menu-icon " + IconCss);
                b.CloseElement();
            }
            if (!string.IsNullOrEmpty(Url) && !Separator)
            {
                b.OpenElement(10, "a");
                b.AddAttribute(11, "href", Url);
                b.AddContent(12, Text);
                b.CloseElement();
            }
            else b.AddContent(13, Text);
            b.CloseElement();
        }
    }

    /// <summary>
    /// Only ItemSelected, OnOpen and OnClose are taken in this stub, while Syncfusion's
    /// DropDownButtonEvents also offers Opened, Closed, OnItemRender and Created, which are never
    /// raised here.
    /// </summary>
    public class DropDownButtonEvents : ComponentBase
    {
        [CascadingParameter] private DropDownButtonBase Menu { get; set; }
        [Parameter] public EventCallback<MenuEventArgs> ItemSelected { get; set; }
        [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs> OnClose { get; set; }

        protected override void OnParametersSet()
        {
            if (Menu != null) Menu.Events = this;
        }
    }

    public class SplitButtonEvents : DropDownButtonEvents { }

    /// <summary>A button opening a menu of DropDownMenuItem tags; choosing one raises ItemSelected.</summary>
    public abstract class DropDownButtonBase : SfStandInComponent
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Content { get; set; }
        [Parameter] public string IconCss { get; set; }
        [Parameter] public IconPosition IconPosition { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<MenuEventArgs> ItemSelected { get; set; }

        internal DropDownButtonEvents Events { get; set; }
        internal bool Open { get; private set; }

        internal async Task SelectAsync(DropDownMenuItem item)
        {
            Open = false;
            var args = new MenuEventArgs { Item = item };
            await ItemSelected.InvokeAsync(args);
            if (Events != null) await Events.ItemSelected.InvokeAsync(args);
            StateHasChanged();
        }

        protected async Task ToggleAsync()
        {
            if (Disabled) return;
            var args = new BeforeOpenCloseMenuEventArgs();
            if (Events != null) await (Open ? Events.OnClose : Events.OnOpen).InvokeAsync(args);
            if (args.Cancel) return;
            Open = !Open;
            StateHasChanged();
        }

        protected void RenderMenu(RenderTreeBuilder b)
        {
            b.OpenElement(100, "ul");
            b.AddAttribute(101, "class", "e-dropdown-popup e-ul" + (Open ? " e-popup-open" : " e-popup-close"));
            b.AddAttribute(102, "role", "menu");
            b.AddAttribute(103, "style", Open ? "position:absolute;z-index:1100;background:#fff;border:1px solid #ccc;list-style:none;margin:0;padding:4px 0;min-width:100%;" : "display:none;");
            b.OpenComponent<CascadingValue<DropDownButtonBase>>(104);
            b.AddAttribute(105, "Value", this);
            b.AddAttribute(106, "IsFixed", true);
            b.AddAttribute(107, "ChildContent", ChildContent);
            b.CloseComponent();
            b.CloseElement();
        }

        protected void RenderCaption(RenderTreeBuilder b)
        {
            if (IconPosition == IconPosition.Left) SfButton.RenderIcon(b, 200, IconCss, IconPosition);
            b.AddContent(202, Content);
            if (IconPosition != IconPosition.Left) SfButton.RenderIcon(b, 203, IconCss, IconPosition);
        }
    }

    public class SfDropDownButton : DropDownButtonBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "style", "position:relative;display:inline-block;");
            b.AddAttribute(2, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, () => { if (Open) return ToggleAsync(); return Task.CompletedTask; }));
            OpenRoot(b, 10, "button", "e-control e-dropdown-btn e-lib e-btn");
            b.AddAttribute(16, "type", "button");
            b.AddAttribute(17, "disabled", Disabled);
            b.AddAttribute(18, "aria-haspopup", "true");
            b.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleAsync));
            RenderCaption(b);
            b.AddMarkupContent(20, "<span class=\"e-btn-icon e-icons e-caret\">▾</span>");
            b.CloseElement();
            RenderMenu(b);
            b.CloseElement();
        }
    }

    /// <summary>A button with its own action (OnClick) beside the arrow that opens the menu.</summary>
    public class SfSplitButton : DropDownButtonBase
    {
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "span", "e-split-btn-wrapper", "position:relative;display:inline-flex;");
            b.AddAttribute(6, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, () => { if (Open) return ToggleAsync(); return Task.CompletedTask; }));
            b.OpenElement(10, "button");
            b.AddAttribute(11, "type", "button");
            b.AddAttribute(12, "class", "e-control e-split-btn e-lib e-btn");
            b.AddAttribute(13, "disabled", Disabled);
            b.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnClick.InvokeAsync(e)));
            RenderCaption(b);
            b.CloseElement();
            b.OpenElement(20, "button");
            b.AddAttribute(21, "type", "button");
            b.AddAttribute(22, "class", "e-control e-dropdown-btn e-lib e-btn");
            b.AddAttribute(23, "disabled", Disabled);
            b.AddAttribute(24, "aria-haspopup", "true");
            b.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleAsync));
            b.AddContent(26, "▾");
            b.CloseElement();
            RenderMenu(b);
            b.CloseElement();
        }
    }
}
