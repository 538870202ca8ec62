/*
 * Routes /INV/Customers to signed-in users inside InventoryLayout. It renders two siblings in
 * order: CustomersComp with CallerId 2, then ScreenExplantionComp with Screenid 19, CallerId 2 and
 * a nullable Customid of 97.
 */
using EldeLin.Blazor.Shared.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using ISO3166;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Syncfusion.Blazor.Data;
using Microsoft.JSInterop;
using  Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
	[Authorize]
	[Route("/INV/Customers")]
	[Layout(typeof(InventoryLayout))]
	public class Customers : ComponentBase
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The first argument of each builder call is a sequence number. It must stay the same
			// for the same spot on every render so the diff can match old and new frames, so
			// renumbering or reusing one changes how updates are applied.
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Pages.CustomersComp>(0);
			__builder.AddAttribute(1, "CallerId", RuntimeHelpers.TypeCheck<int>(2));
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\n\t");
			__builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
			__builder.AddAttribute(4, "Screenid", RuntimeHelpers.TypeCheck<int>(19));
			__builder.AddAttribute(5, "CallerId", RuntimeHelpers.TypeCheck<int>(2));
			__builder.AddAttribute(6, "Customid", RuntimeHelpers.TypeCheck<int?>(97));
			__builder.CloseComponent();
		}
	}
}
