/*
 * Serves the /Locations route to authorized users inside the inventory layout, rendering the
 * Locations component for module INV followed by a ScreenExplantionComp with fixed screen, custom
 * and caller ids.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/Locations")]
    public class LocationInventory : ComponentBase    
	{			
        /// <summary>
        /// The sequence numbers 0 to 6 must stay fixed and in order, because Blazor's diffing
        /// matches render-tree frames across renders by them.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {

            __builder.OpenComponent<Locations>(0);

            __builder.AddAttribute(1, "ModuleCode", "INV");

            __builder.CloseComponent();

            __builder.AddMarkupContent(2, "\n");

            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);

            __builder.AddAttribute(4, "Screenid", 29);

            __builder.AddAttribute(5, "Customid", (int?)210);

            __builder.AddAttribute(6, "CallerId", 2);

            __builder.CloseComponent();

        }
    }
}
