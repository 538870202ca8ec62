/*
 * Serves the authorised route /SAL/ProductMovementReport inside SalesLayout. It reads SKU,
 * LocationId, DateFrom and DateTo from the query string and forwards them, together with the fixed
 * ScreenCode "PMRSAL", to the shared ProductMovementReport component. That report is the only
 * component this page renders.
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
	[Route("/SAL/ProductMovementReport")]

	public partial class ProductMovementReport : ComponentBase
	{
		/// <summary>
		/// Bound from the query string. A URL such as ?SKU=X1&amp;DateFrom=2020-01-01 fills SKU and
		/// DateFrom, and leaves LocationId and DateTo null.
		/// </summary>
		[Parameter, SupplyParameterFromQuery]
		public string SKU { get; set; }
		[Parameter, SupplyParameterFromQuery]
		public string LocationId { get; set; }
		/// <summary>
		/// Dates are kept as raw strings. This page does no parsing or validation, so any text in
		/// the query is passed through as-is.
		/// </summary>
		[Parameter, SupplyParameterFromQuery]
		public string DateFrom { get; set; }
		[Parameter, SupplyParameterFromQuery]
		public string DateTo { get; set; }
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The qualification with global:: and the namespace stops the short name from
			// resolving to this same-named page, which would otherwise render itself.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets.ProductMovementReport>(0);
			__builder.AddAttribute(1, "ScreenCode", "PMRSAL");
			// Each query value is forwarded unchanged, and its TypeCheck only confirms at compile
			// time that the value is a string.
			__builder.AddAttribute(2, "SKU", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(SKU));
			__builder.AddAttribute(3, "LocationId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(LocationId));
			__builder.AddAttribute(4, "DateFrom", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(DateFrom));
			__builder.AddAttribute(5, "DateTo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(DateTo));
			__builder.CloseComponent();
		}
	}
}
