/*
 * Authorized inventory list page at /DeliveryNote that places a screen explanation panel above
 * InvStockHeaders, which receives document type 27, screen code DLVN and BaseRoute DeliveryNote,
 * the segment the delivery note details routes use.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using Newtonsoft.Json.Linq;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.SignalR.Client;



namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Microsoft.AspNetCore.Components.Route("/DeliveryNote")]
	[Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]

	public class DeliveryNotes : ComponentBase
	{



		#region Component Properties
		[Inject] NavigationManager NavigationManager { get; set; } = default!;

		#endregion

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The explanation panel is emitted first here, so it renders above the list, whereas
			// the details pages place it after their main component.
			builder.OpenComponent<ScreenExplantionComp>(0);
			builder.AddAttribute(1, "Screenid", 171);
			builder.AddAttribute(2, "Customid", (int?)231);
			builder.AddAttribute(3, "CallerId", 2);
			builder.CloseComponent();
			builder.AddMarkupContent(4, "\n");
			builder.OpenComponent<InvStockHeaders>(5);
			// The same document type 27 that DeliveryNoteDetails passes to GrnDetailsComponent, so
			// the list and the details page work on one document type.
			builder.AddAttribute(6, "DocumentTypeId", (byte)27);
			builder.AddAttribute(7, "ScreenCode", "DLVN");
			builder.AddAttribute(8, "BaseRoute", "DeliveryNote");
			builder.CloseComponent();
		}
	}
}
