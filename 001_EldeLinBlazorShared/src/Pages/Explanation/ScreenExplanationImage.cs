/*
 * Declares a Blazor component whose BuildRenderTree adds nothing, so placing it on a page renders
 * no markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;

namespace EldeLin.Blazor.Shared.Pages.Explanation
{
    public class ScreenExplanationImage : ComponentBase { protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) { } }
}
