/*
 * Authorized inventory page for delivery note details that forwards the route's POId and two
 * query-string values to GrnDetailsComponent with document type 27, screen code DLVN and module
 * code INV. A screen explanation panel follows, chosen by POId: Customid 301 when POId is 0, as on
 * /DeliveryNote/New, and 302 otherwise.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]

	[Microsoft.AspNetCore.Components.Route("/DeliveryNote/{POId:int}")]
	[Microsoft.AspNetCore.Components.Route("/DeliveryNote/New")]

	[Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]

	public class DeliveryNoteDetails : ComponentBase
	{
		[Parameter] public int POId { get; set; }
		/// <summary>
		/// Read from the query-string key of the same name, as in
		/// /DeliveryNote/New?RetrieveReferenceNumber=X; stays null when that key is absent.
		/// </summary>
		[SupplyParameterFromQuery, Parameter] public string? RetrieveReferenceNumber { get; set; }
		[SupplyParameterFromQuery, Parameter] public bool ServicesOnly { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GrnDetailsComponent>(0);
			builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
			builder.AddAttribute(2, "DocumentTypeId", (byte)27);
			builder.AddAttribute(3, "POId", POId);
			builder.AddAttribute(4, "ScreenCode", "DLVN");
			builder.AddAttribute(5, "BaseRoute", "DeliveryNote");
			builder.AddAttribute(6, "RetrieveReferenceNumber", RetrieveReferenceNumber);
			builder.AddAttribute(7, "ModuleCode", "INV");
			builder.CloseComponent();

			// The branches use different sequence numbers, so a change of POId between 0 and
			// non-zero makes the diff replace the explanation component instead of updating its
			// Customid in place.
			if (POId == 0)
			{
				builder.OpenComponent<ScreenExplantionComp>(8);
				builder.AddAttribute(9, "Screenid", 171);
				builder.AddAttribute(10, "Customid", (int?)301);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<ScreenExplantionComp>(11);
				builder.AddAttribute(12, "Screenid", 171);
				builder.AddAttribute(13, "Customid", (int?)302);
				builder.CloseComponent();
			}
		}
	}
}
