/*
 * Routes the asset sales order details URLs, with or without the SAL prefix and for new or
 * existing orders, to AssetsPOBatch with document type 25, the LLHXC screen code and the FA module
 * code, and places a screen explanation panel after it.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using global::EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Components.Route("/SAL/AssetsSalesOrders/{POId:int}"), Microsoft.AspNetCore.Components.Route("/SAL/AssetsSalesOrders/New")]
	[Microsoft.AspNetCore.Components.Route("/AssetsSalesOrders/{POId:int}"), Microsoft.AspNetCore.Components.Route("/AssetsSalesOrders/New"), Microsoft.AspNetCore.Components.Layout(typeof(FixedAssetsLayout))]
	public class AssetsSaleOrderDetails : ComponentBase
	{
		/// <summary>
		/// Taken from the {POId:int} segment; the /New routes supply none, so it remains 0.
		/// </summary>
		[Parameter] public int POId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<AssetsPOBatch>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)25);
			builder.AddAttribute(2, "BaseRoute", "AssetsSalesOrders");
			builder.AddAttribute(3, "POId", POId);
			builder.AddAttribute(4, "ScreenCode", "LLHXC");
			builder.AddAttribute(5, "ModuleCode", "FA");
			builder.CloseComponent();
			builder.AddMarkupContent(6, "\n");
			builder.OpenComponent<ScreenExplantionComp>(7);
			builder.AddAttribute(8, "Screenid", 140);
			// Customid 272 differs from the list page's 273, so this page asks for a different
			// explanation entry under the same Screenid 140.
			builder.AddAttribute(9, "Customid", (int?)272);
			builder.AddAttribute(10, "CallerId", 6);
			builder.CloseComponent();
		}
	}
}
