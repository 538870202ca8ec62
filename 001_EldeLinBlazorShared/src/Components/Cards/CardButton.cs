/*
 * Renders a clickable card tile: a large icon element above an h2 title, inside a column div. A
 * click first navigates to URL when one is set, then raises the OnClick callback, so a parent can
 * react to the click with or without navigation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Cards
{
    public class CardButton : ComponentBase
    {
        [Parameter]
        public EventCallback OnClick { get; set; }

        [Parameter]
        public string Title { get; set; } = string.Empty;

        [Parameter]
        public string Icon { get; set; } = string.Empty;

        [Parameter]
        public string URL { get; set; } = string.Empty;

        [Inject] 
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Navigation is requested before the callback runs. With an empty URL only OnClick fires,
        /// and an unbound OnClick does nothing.
        /// </summary>
        private async Task HandleClick()
        {
            if (!string.IsNullOrEmpty(URL))
            {
                // Passing false keeps this a client-side navigation rather than a full page
                // reload.
                NavigationManager.NavigateTo(URL, false);
            }

            await OnClick.InvokeAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col");

            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "style", "color:#40485b;text-decoration:unset;cursor:pointer;");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));

            builder.OpenElement(5, "i");
            builder.AddAttribute(6, "class", Icon);
            builder.AddAttribute(7, "style", "font-size:5rem;");
            builder.CloseElement();

            builder.AddMarkupContent(8, "\n        ");
            builder.OpenElement(9, "h2");
            builder.AddAttribute(10, "class", "mt-3");
            builder.AddContent(11, Title);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
