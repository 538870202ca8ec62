/*
 * Wraps each page that uses this layout in a page-container section. The section holds an empty
 * header div followed by a main-page div, and the page's Body fragment is rendered inside
 * main-page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        [Inject] private NavigationManager navManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "page-container");
            builder.AddAttribute(2, "b-ro7hfk36ck");
            builder.AddMarkupContent(3, "<div class=\"header\" b-ro7hfk36ck></div>\n\t");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-page");
            builder.AddAttribute(6, "b-ro7hfk36ck");
            // Body is the content of the page using this layout and is the only dynamic part of
            // the markup.
            builder.AddContent(7, Body);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
