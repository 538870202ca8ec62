/*
 * Serves the authorised route /SAL/ProductEarningReport inside SalesLayout by rendering the shared
 * ProductEarningReport component with no parameters. A ScreenExplantionComp with fixed identifiers
 * is rendered after it.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
	[Authorize]
	[Layout(typeof(SalesLayout))]
	[Route("/SAL/ProductEarningReport")]
	public partial class ProductEarningReport : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The report is referenced through its full namespace because the page class has the
			// same simple name. The bare name would make this page render itself recursively.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ProductEarningReport>(0);
			__builder.CloseComponent();
			__builder.AddMarkupContent(1, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(2);
			// The integer literals are checked against the parameter types and otherwise passed
			// through unchanged. The leading numbers are stable renderer sequence numbers.
			__builder.AddAttribute(3, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(215));
			__builder.AddAttribute(4, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(263));
			__builder.AddAttribute(5, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
