/*
 * Renders a static dashboard heading at /Prj inside the project layout, with a style block for
 * panel header and panel content classes, and loads no data.
 */
using EldeLin.Blazor.Shared.Project;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Project
{
	[Authorize]
	[Layout(typeof(ProjectLayout))]
	[Route("/Prj")]
	public class ProjectDashboard : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3> User Dashboard</h3>\n\n\n");
			// These style rules are document-wide and stay in force only while this page is
			// rendered.
			builder.AddMarkupContent(1, "<style>\n    .e-panel-header {\n        background-color: rgba(0, 0, 0, .1);\n        text-align: center;\n    }\n\n    .e-panel-content {\n        text-align: center;\n        margin-top: 10px;\n    }\n</style>");
		}
	}
}
