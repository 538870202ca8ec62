using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Shared
{
    /// <summary>
    /// Layout of the pages that draw the whole screen themselves (sign-in, registration, the home
    /// page): the routed page alone, with no header or side bar around it.
    /// </summary>
    public class EmptyLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
        }
    }
}
