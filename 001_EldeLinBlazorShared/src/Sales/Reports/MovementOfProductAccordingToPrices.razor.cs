/*
 * Serves the authorised route /SAL/MovementOfProductAccordingToPrices inside SalesLayout. It
 * renders the shared report of the same name with Module fixed to "SAL/", then a
 * ScreenExplantionComp carrying constant identifiers.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
	[Authorize]
	[Layout(typeof(SalesLayout))]
	[Route("/SAL/MovementOfProductAccordingToPrices")]
	public partial class MovementOfProductAccordingToPrices : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The fully qualified name is required. Inside this class, the short name resolves to
			// the page itself, and the page would recurse.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MovementOfProductAccordingToPrices>(0);
			// Module is passed as a plain string literal, so no TypeCheck wrapper is used, unlike
			// the integer attributes below.
			__builder.AddAttribute(1, "Module", "SAL/");
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
			// Sequence numbers shift by one compared with a page that has no Module attribute.
			// They must remain unique and ordered within this method.
			__builder.AddAttribute(4, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(220));
			__builder.AddAttribute(5, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(264));
			__builder.AddAttribute(6, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
