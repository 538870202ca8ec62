/*
 * Serves the authorised route /SAL/MovementOfProductsAccordingToInvoices inside SalesLayout. It
 * renders the shared report of the same name with the fixed ScreenCode "MOPATISAL", and then a
 * ScreenExplantionComp with constant identifiers.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
	[Authorize]
	[Layout(typeof(SalesLayout))]
	[Route("/SAL/MovementOfProductsAccordingToInvoices")]
	public partial class MovementOfProductsAccordingToInvoices : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The namespace qualification keeps this reference from binding to the enclosing page
			// class of the same name. That binding would make the page render itself without end.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.MovementOfProductsAccordingToInvoices>(0);
			// The literal string goes straight to the report's ScreenCode parameter.
			__builder.AddAttribute(1, "ScreenCode", "MOPATISAL");
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
			__builder.AddAttribute(4, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(226));
			__builder.AddAttribute(5, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(250));
			// The CallerId value comes from ScreenEnum.SalesReportM and is converted to int to
			// satisfy the Int32 type check.
			__builder.AddAttribute(6, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
