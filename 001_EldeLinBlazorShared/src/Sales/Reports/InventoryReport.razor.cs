/*
 * Serves the authorised route /SAL/InventoryReport inside SalesLayout by rendering the shared
 * InventoryReport component with a fixed Path of "SAL/". A ScreenExplantionComp with constant
 * identifiers is rendered below the report.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
#nullable disable

	[Authorize]
	[Layout(typeof(SalesLayout))]
	[Route("/SAL/InventoryReport")]
	public partial class InventoryReport : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The name is namespace-qualified because the unqualified InventoryReport would bind
			// to this page class and make it render itself.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.InventoryReport>(0);
			__builder.AddAttribute(1, "Path", "SAL/");
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
			__builder.AddAttribute(4, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(207));
			__builder.AddAttribute(5, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(242));
			// ScreenEnum.SalesReportM is cast to int because the CallerId attribute is
			// type-checked as Int32.
			__builder.AddAttribute(6, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
