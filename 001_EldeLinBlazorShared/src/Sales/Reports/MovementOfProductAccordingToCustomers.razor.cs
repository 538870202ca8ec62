/*
 * Serves the authorised route /SAL/MovementOfProductAccordingToCustomers inside SalesLayout. It
 * renders the same-named shared report component without parameters, followed by a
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
	[Route("/SAL/MovementOfProductAccordingToCustomers")]
	public partial class MovementOfProductAccordingToCustomers : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// This is qualified with global:: and the full namespace because the page class shares
			// this name. An unqualified reference would make the page render a copy of itself,
			// again and again.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MovementOfProductAccordingToCustomers>(0);
			__builder.CloseComponent();
			// A literal newline text node separates the report from the explanation component in
			// the rendered output.
			__builder.AddMarkupContent(1, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(2);
			__builder.AddAttribute(3, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(227));
			__builder.AddAttribute(4, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(265));
			__builder.AddAttribute(5, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
