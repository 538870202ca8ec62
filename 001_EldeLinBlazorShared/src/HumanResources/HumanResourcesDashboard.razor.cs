/*
 * Renders a static dashboard heading at /HR inside the HR layout, with a style block for panel
 * header and panel content classes, and loads no data.
 */
using EldeLin.Blazor.Shared.HumanResources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.HumanResources
{
	[Authorize]
	[Layout(typeof(HumanResourcesLayout))]
	[Route("/HR")]
	public class HumanResourcesDashboard : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3> User Dashboard</h3>\n\n\n");
			// A style element in the page body is not scoped, so these rules apply to the whole
			// document while the page is shown.
			builder.AddMarkupContent(1, "<style>\n    .e-panel-header {\n        background-color: rgba(0, 0, 0, .1);\n        text-align: center;\n    }\n\n    .e-panel-content {\n        text-align: center;\n        margin-top: 10px;\n    }\n</style>");
		}
	}
}
