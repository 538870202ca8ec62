/*
 * Wraps child content in a focusable div and forwards every keydown from the div or its
 * descendants to the Onkeydown callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class KeyboardEventBinding : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // tabindex -1 makes the div focusable from script while keeping it out of the Tab
            // order.
            builder.AddAttribute(1, "tabindex", "-1");
            builder.AddAttribute(2, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
            builder.AddAttribute(3, "class", "keyboard_event_binding");
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }

        [Parameter] public RenderFragment ChildContent { get; set; } = null!;

        [Parameter] public EventCallback<KeyboardEventArgs> Onkeydown { get; set; }

        private void HandleKeyDown(KeyboardEventArgs e)
        {
            // When no Onkeydown is bound, invoking the empty callback does nothing.
            Onkeydown.InvokeAsync(e);
        }
    }
}
