/*
 * Renders the "/Administration" page for signed-in users inside AdministrationLayout. The page is
 * a heading plus a style block that centers panel headers and panel content.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Administration;
[Authorize]
[Route("/Administration")]
[Layout(typeof(AdministrationLayout))]
public partial class AdministrationDashboard : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3> User Dashboard</h3>\n\n\n");
        // These rules are emitted as raw markup, so they apply to the whole document while this
        // page is shown.
        builder.AddMarkupContent(1, "<style>\n    .e-panel-header {\n        background-color: rgba(0, 0, 0, .1);\n        text-align: center;\n    }\n\n    .e-panel-content {\n        text-align: center;\n        margin-top: 10px;\n    }\n</style>");
    }
}
