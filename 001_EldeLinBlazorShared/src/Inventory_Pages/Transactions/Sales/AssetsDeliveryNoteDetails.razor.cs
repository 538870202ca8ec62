/*
 * Routes four asset delivery note URLs to one page that renders AssetsGrnDetails for document type
 * 27 with IsReturn set, then a screen explanation panel beneath it; the page holds no state beyond
 * the POId taken from the route.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Components.Route("/SAL/AssetsDeliveryNote/{POId:int}"), Microsoft.AspNetCore.Components.Route("/SAL/AssetsDeliveryNote/New")]
	[Microsoft.AspNetCore.Components.Route("/AssetsDeliveryNote/{POId:int}"), Microsoft.AspNetCore.Components.Route("/AssetsDeliveryNote/New"), Microsoft.AspNetCore.Components.Layout(typeof(FixedAssetsLayout))]
	public class AssetsDeliveryNoteDetails : ComponentBase
	{
		/// <summary>
		/// Bound from the {POId:int} segment; the /New routes have no such segment, so POId stays
		/// at its default of 0 there.
		/// </summary>
		[Parameter] public int POId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<AssetsGrnDetails>(0);
			// Cast to byte because the attribute travels boxed as object and is assigned to the
			// child's parameter without numeric conversion.
			builder.AddAttribute(1, "DocumentTypeId", (byte)27);
			builder.AddAttribute(2, "POId", POId);
			builder.AddAttribute(3, "IsReturn", true);
			builder.AddAttribute(4, "ModuleCode", "FA");
			builder.AddAttribute(5, "ScreenCode", "VUAFV");
			builder.AddAttribute(6, "BaseRoute", "/AssetsDeliveryNote");
			builder.CloseComponent();
			builder.AddMarkupContent(7, "\n");
			builder.OpenComponent<ScreenExplantionComp>(8);
			builder.AddAttribute(9, "Screenid", 141);
			builder.AddAttribute(10, "Customid", (int?)277);
			builder.AddAttribute(11, "CallerId", 6);
			builder.CloseComponent();
		}
	}
}
