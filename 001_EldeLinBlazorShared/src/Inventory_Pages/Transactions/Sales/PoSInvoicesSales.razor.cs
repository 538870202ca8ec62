/*
 * Sales-module list of point-of-sale invoices at /SAL/PoSInvoices, rendering InvStockHeaders for
 * document type 44 with BaseRoute SAL/PoSInvoices, which matches the route prefix of
 * PoSDetailsSales, followed by a screen explanation panel.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/SAL/PoSInvoices")]

	[Microsoft.AspNetCore.Components.Layout(typeof(EldeLin.Blazor.Shared.Sales.SalesLayout))]

	public class PoSInvoicesSales : ComponentBase
	{
		#region Component Properties
		[Inject] NavigationManager NavigationManager { get; set; } = default!;

		#endregion

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<InvStockHeaders>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)44);
			builder.AddAttribute(2, "ScreenCode", "SPOS");
			builder.AddAttribute(3, "BaseRoute", "SAL/PoSInvoices");
			// InvStockHeaders gets CallerId 1 here, while DeliveryNotes renders the same component
			// without any CallerId.
			builder.AddAttribute(4, "CallerId", 1);
			builder.CloseComponent();
			builder.AddMarkupContent(5, "\n");
			builder.OpenComponent<ScreenExplantionComp>(6);
			builder.AddAttribute(7, "Screenid", 24);
			builder.AddAttribute(8, "Customid", (int?)319);
			builder.AddAttribute(9, "CallerId", 7);
			builder.CloseComponent();
		}
	}
}
