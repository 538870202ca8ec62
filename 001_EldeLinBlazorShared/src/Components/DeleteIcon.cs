/*
 * Renders a clickable span with an icon inside and forwards each click to the `OnClick` parameter.
 * When `IconClass` is null or empty, it falls back to an x-mark icon class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components
{
    public class DeleteIcon : ComponentBase
    {
        private const string ScopeAttribute = "b-9tvoqj2vof";

        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public string IconClass { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "delete");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
            // The same scope attribute is placed on the span and on the icon so that scoped styles
            // reach both.
            builder.AddAttribute(3, ScopeAttribute);
            builder.OpenElement(4, "i");
            builder.AddAttribute(5, "class", string.IsNullOrEmpty(IconClass) ? "fa-solid fa-xmark" : IconClass);
            builder.AddAttribute(6, ScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
