/*
 * Shows the asset sale quotation list at /AssetsSaleQoutation by rendering AssetDocHeaders for
 * document type 21 under the NYJUN screen code, with BaseRoute AssetsSaleQoutation, the same
 * segment the quotation details routes start with, and then a screen explanation panel.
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
	[Microsoft.AspNetCore.Components.Route("/AssetsSaleQoutation"), Microsoft.AspNetCore.Components.Layout(typeof(FixedAssetsLayout))]
	public class AssetsSaleQoutations : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<AssetDocHeaders>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)21);
			builder.AddAttribute(2, "ScreenCode", "NYJUN");
			builder.AddAttribute(3, "BaseRoute", "AssetsSaleQoutation");
			builder.CloseComponent();
			// Emits a newline text node between the two components, as whitespace between them in
			// markup would.
			builder.AddMarkupContent(4, "\n");
			builder.OpenComponent<ScreenExplantionComp>(5);
			builder.AddAttribute(6, "Screenid", 139);
			builder.AddAttribute(7, "Customid", (int?)274);
			builder.AddAttribute(8, "CallerId", 6);
			builder.CloseComponent();
		}
	}
}
