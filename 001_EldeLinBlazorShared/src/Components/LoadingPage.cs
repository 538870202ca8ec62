/*
 * Renders a loading container that holds an animated set of boxes and a heading showing `Title`.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components
{
    public class LoadingPage : ComponentBase
    {
        private const string ScopeAttribute = "b-shhhedlvr0";

        /// <summary>
        /// Four identical box divs, each with four empty child divs, all carrying the same scope
        /// attribute as the constant above. Because they go in as one markup frame, the renderer
        /// never diffs their inner elements.
        /// </summary>
        private const string BoxesMarkup =
            "<div class=\"boxes\" b-shhhedlvr0>" +
            "<div class=\"box\" b-shhhedlvr0><div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div></div>\n        " +
            "<div class=\"box\" b-shhhedlvr0><div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div></div>\n        " +
            "<div class=\"box\" b-shhhedlvr0><div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div></div>\n        " +
            "<div class=\"box\" b-shhhedlvr0><div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div>\n            <div b-shhhedlvr0></div></div>" +
            "</div>\n    ";

        [Parameter] public string Title { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "loading-container");
            builder.AddAttribute(2, ScopeAttribute);
            // Static markup is inserted as raw HTML, unlike `Title`, which is added as text and so
            // is encoded.
            builder.AddMarkupContent(3, BoxesMarkup);
            builder.OpenElement(4, "h2");
            builder.AddAttribute(5, "class", "loading");
            builder.AddAttribute(6, ScopeAttribute);
            // An empty title still renders an empty h2.
            builder.AddContent(7, Title);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
