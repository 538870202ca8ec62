/*
 * Inventory-layout list page at /PoSInvoices that renders only StockHeadersComponent for document
 * type 44 with screen code SPOS and BaseRoute PoSInvoices; unlike the sales-module list, it adds
 * no screen explanation panel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/PoSInvoices")]

	[Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]
	public class PoSInvoices : ComponentBase
	{
		#region Component Properties
		[Inject] NavigationManager NavigationManager { get; set; } = default!;

		#endregion

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<StockHeadersComponent>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)44);
			builder.AddAttribute(2, "ScreenCode", "SPOS");
			builder.AddAttribute(3, "BaseRoute", "PoSInvoices");
			builder.CloseComponent();
		}
	}
}
