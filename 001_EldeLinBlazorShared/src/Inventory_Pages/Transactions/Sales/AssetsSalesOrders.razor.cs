/*
 * Shows the asset sales order list at /AssetsSalesOrders: AssetDocHeaders receives document type
 * 25, screen code LLHXC and BaseRoute AssetsSalesOrders, the same segment the asset sales order
 * details routes start with, and a screen explanation panel follows it.
 */
using global::EldeLin.Blazor.Shared.FixedAssets;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	/// <summary>
	/// The class name differs from the file name; the route attribute, not the name, decides which
	/// URL reaches this page.
	/// </summary>
	[Microsoft.AspNetCore.Components.Route("/AssetsSalesOrders"), Microsoft.AspNetCore.Components.Layout(typeof(FixedAssetsLayout))]
	public class AssetsSaleOrder : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<AssetDocHeaders>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)25);
			builder.AddAttribute(2, "ScreenCode", "LLHXC");
			builder.AddAttribute(3, "BaseRoute", "AssetsSalesOrders");
			builder.CloseComponent();
			builder.AddMarkupContent(4, "\n");
			builder.OpenComponent<ScreenExplantionComp>(5);
			builder.AddAttribute(6, "Screenid", 140);
			builder.AddAttribute(7, "Customid", (int?)273);
			builder.AddAttribute(8, "CallerId", 6);
			builder.CloseComponent();
		}
	}
}
