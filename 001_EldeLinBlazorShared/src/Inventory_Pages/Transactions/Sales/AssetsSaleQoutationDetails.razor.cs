/*
 * Routes four asset sale quotation URLs, with or without the SAL prefix and for new or existing
 * quotations, to one page that hands POId, document type 21, the NYJUN screen code and the FA
 * module code to AssetsPOBatch, then renders a screen explanation panel beneath it.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using global::EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Components.Route("/SAL/AssetsSaleQoutation/{POId:int}"), Microsoft.AspNetCore.Components.Route("/SAL/AssetsSaleQoutation/New")]
	[Microsoft.AspNetCore.Components.Route("/AssetsSaleQoutation/{POId:int}"), Microsoft.AspNetCore.Components.Route("/AssetsSaleQoutation/New"), Microsoft.AspNetCore.Components.Layout(typeof(FixedAssetsLayout))]
	public class AssetsSaleQoutationDetails : ComponentBase
	{
		/// <summary>
		/// Filled from the {POId:int} segment; on the /New routes no segment exists, so it is left
		/// at 0.
		/// </summary>
		[Parameter] public int POId { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<AssetsPOBatch>(0);
			builder.AddAttribute(1, "BaseRoute", "AssetsSaleQoutation");
			builder.AddAttribute(2, "ScreenCode", "NYJUN");
			// The byte cast fixes the boxed type handed to AssetsPOBatch, since attribute values
			// are passed as object and are not converted on assignment.
			builder.AddAttribute(3, "DocumentTypeId", (byte)21);
			builder.AddAttribute(4, "POId", POId);
			builder.AddAttribute(5, "ModuleCode", "FA");
			builder.CloseComponent();
			builder.AddMarkupContent(6, "\n");
			builder.OpenComponent<ScreenExplantionComp>(7);
			builder.AddAttribute(8, "Screenid", 139);
			builder.AddAttribute(9, "Customid", (int?)275);
			builder.AddAttribute(10, "CallerId", 6);
			builder.CloseComponent();
		}
	}
}
