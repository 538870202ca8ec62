using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components
{
    /// <summary>
    /// A block laid out in the direction of the user's language (right to left for Arabic).
    /// </summary>
    public class DivRTL : ComponentBase
    {
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "dir", _languageHelper.dir);
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
