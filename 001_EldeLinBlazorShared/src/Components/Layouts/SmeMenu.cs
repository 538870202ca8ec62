/*
 * Renders a collapsible menu group: a title bar showing Name and a caret icon, and below it the
 * child links while Expanded is true. Clicking the title flips Expanded. The handler is created
 * through EventCallback.Factory with this component as receiver, so the component re-renders after
 * the click, swapping the caret and adding or removing the links container.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// A titled group of the side bar's links (SmeLink); its title folds and unfolds them.
    /// </summary>
    public class SmeMenu : ComponentBase
    {
        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Starts true, so every group is open when first shown; it is not a parameter, so the
        /// state lives in each instance and the parent cannot set it.
        /// </summary>
        public bool Expanded { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "sme-menu");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "menu-title");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Expanded = !Expanded));
            builder.AddContent(5, Name);
            builder.OpenElement(6, "i");
            builder.AddAttribute(7, "class", Expanded ? "fa-solid fa-caret-down" : "fa-solid fa-caret-right");
            builder.CloseElement();
            builder.CloseElement();
            // When collapsed, the links are left out of the render tree entirely rather than
            // hidden, so their components are removed and created again on the next expand.
            if (Expanded)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "links-container");
                builder.AddContent(10, ChildContent);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
