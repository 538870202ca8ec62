/*
 * Point-of-sale invoice details page for the sales module, reached at /SAL/PoSInvoices/{POId}; it
 * passes POId with document type 44, screen code SPOS and module code SAL to PosDetails and then
 * renders a screen explanation panel.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/SAL/PoSInvoices/{POId:int}")]

	[Microsoft.AspNetCore.Components.Layout(typeof(EldeLin.Blazor.Shared.Sales.SalesLayout))]
	public class PoSDetailsSales : ComponentBase
	{
		#region Component Parameters

		/// <summary>
		/// Bound from the {POId:int} route segment; no /New route exists on this page, so it is
		/// only reached with a numeric id.
		/// </summary>
		[Parameter] public int POId { get; set; }

		#endregion

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PosDetails>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)44);
			builder.AddAttribute(2, "POId", POId);
			builder.AddAttribute(3, "BaseRoute", "SAL/PoSInvoices");
			builder.AddAttribute(4, "ScreenCode", "SPOS");
			builder.AddAttribute(5, "ModuleCode", "SAL");
			builder.CloseComponent();
			builder.AddMarkupContent(6, "\n");
			builder.OpenComponent<ScreenExplantionComp>(7);
			builder.AddAttribute(8, "Screenid", 24);
			builder.AddAttribute(9, "Customid", (int?)320);
			builder.AddAttribute(10, "CallerId", 7);
			builder.CloseComponent();
		}
	}
}
