/*
 * Authorized sales-layout page for price change requests that hands POId, document type 57, screen
 * code FVSNR and module code SAL to PricingEntryV3. A screen explanation panel follows, and its
 * Customid depends on POId: 308 when it is 0, as on /PriceChangeRequests/New, and 309 for an
 * existing request id.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/PriceChangeRequests/{POId:int}")]
	[Microsoft.AspNetCore.Components.Route("/PriceChangeRequests/New")]

	[Microsoft.AspNetCore.Components.Layout(typeof(EldeLin.Blazor.Shared.Sales.SalesLayout))]
	public class PriceChangeRequestDetails : ComponentBase
	{
		#region Component Parameters

		[Parameter] public int POId { get; set; }

		#endregion

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PricingEntryV3>(0);
			builder.AddAttribute(1, "DocumentTypeId", (byte)57);
			builder.AddAttribute(2, "POId", POId);
			builder.AddAttribute(3, "ScreenCode", "FVSNR");
			builder.AddAttribute(4, "BaseRoute", "PriceChangeRequests");
			builder.AddAttribute(5, "ModuleCode", "SAL");
			builder.CloseComponent();

			// Each branch has its own sequence numbers, so a change of POId between 0 and non-zero
			// disposes one explanation component and creates the other rather than patching its
			// Customid.
			if (POId == 0)
			{
				builder.OpenComponent<ScreenExplantionComp>(6);
				builder.AddAttribute(7, "Screenid", 205);
				builder.AddAttribute(8, "Customid", (int?)308);
				builder.AddAttribute(9, "CallerId", 7);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<ScreenExplantionComp>(10);
				builder.AddAttribute(11, "Screenid", 205);
				builder.AddAttribute(12, "Customid", (int?)309);
				builder.AddAttribute(13, "CallerId", 7);
				builder.CloseComponent();
			}
		}
	}
}
