/*
 * Serves the authorised route /SAL/DeterminationOfProductAgingDetails inside SalesLayout. It takes
 * Product and LocationId from the query string and hands them unchanged to the shared
 * DeterminationOfProductAgingDetails report component. Below that report it renders a
 * ScreenExplantionComp with fixed screen identifiers.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
	[Authorize]
	[Layout(typeof(SalesLayout))]
	[Route("/SAL/DeterminationOfProductAgingDetails")]
	public partial class DeterminationOfProductAgingDetails : ComponentBase
	{
		/// <summary>
		/// Bound from the query key Product. For example, ?Product=A12 yields "A12", and when the
		/// key is absent the value is null and reaches the report as null.
		/// </summary>
		[Parameter, SupplyParameterFromQuery]
		public string Product { get; set; }
		[Parameter, SupplyParameterFromQuery]
		public string LocationId { get; set; }
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The type is fully qualified because this page has the same simple name. Unqualified,
			// the name would resolve to the page itself, and the page would render itself without
			// end.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.DeterminationOfProductAgingDetails>(0);
			__builder.AddAttribute(1, "Product", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Product));
			__builder.AddAttribute(2, "LocationId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(LocationId));
			__builder.CloseComponent();
			__builder.AddMarkupContent(3, "\n");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(4);
			// The first argument of each builder call is a sequence number the renderer uses to
			// match frames across renders. These numbers must stay constant and ascending in
			// source order.
			__builder.AddAttribute(5, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(224));
			__builder.AddAttribute(6, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(244));
			__builder.AddAttribute(7, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>((int)BaseCore.ScreenEnum.SalesReportM));
			__builder.CloseComponent();
		}
	}
}
