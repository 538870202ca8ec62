/*
 * Serves the authorised route /SAL/ReportOfStagnantProducts inside SalesLayout. It renders the
 * shared ReportOfStagnantProducts component with the fixed ScreenCode "ROSPSAL", then a
 * ScreenExplantionComp with constant screen identifiers.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;


namespace EldeLin.Blazor.Shared.Sales.Reports

{
	[Authorize]
	[Layout(typeof(SalesLayout))]

	[Route("/SAL/ReportOfStagnantProducts")]
	public partial class ReportOfStagnantProducts : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The report is named through its full namespace. The short name refers to this
			// enclosing page class, which would then render itself without end.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ReportOfStagnantProducts>(0);
			__builder.AddAttribute(1, "ScreenCode", "ROSPSAL");
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
			// The numbers after each builder call are sequence numbers. They must stay unique and
			// increasing so the renderer can match frames between renders.
			__builder.AddAttribute(4, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(217));
			__builder.AddAttribute(5, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(245));
			__builder.AddAttribute(6, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
