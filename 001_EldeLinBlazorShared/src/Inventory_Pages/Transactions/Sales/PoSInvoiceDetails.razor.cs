using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	/// <summary>
	/// Inventory-layout point-of-sale invoice, opened from /PoSInvoices and the product history;
	/// the inventory twin of PoSDetailsSales, with no screen help, as its list has none.
	/// </summary>
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/PoSInvoices/{POId:int}")]

	[Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]
	public class PoSInvoiceDetails : ComponentBase
	{
		[Parameter] public int POId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PosDetails>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)44);
			builder.AddAttribute(2, "POId", POId);
			builder.AddAttribute(3, "BaseRoute", "PoSInvoices");
			builder.AddAttribute(4, "ScreenCode", "SPOS");
			builder.AddAttribute(5, "ModuleCode", "INV");
			builder.CloseComponent();
		}
	}
}
