using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// Row of the main menu's drop-downs (MainMenuDropDown); the layout's styles lay it out and
    /// fold it on narrow screens.
    /// </summary>
    public class Tabs : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tabs");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
