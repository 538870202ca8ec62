/*
 * Authorized page that shows the inventory ("INV") location reports for the location id taken from
 * the URL, followed by a screen explanation panel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Shared;

using EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup
{
    [Authorize]
    [Route("/Locations/{LocationId:int}")]
    [Layout(typeof(InventoryLayout))]
    public class INVlocationReport : ComponentBase
    {
        /// <summary>
        /// Filled from the {LocationId:int} route segment, so a URL whose segment is not an integer
        /// does not match this page.
        /// </summary>
        [Parameter] public int LocationId { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The sequence numbers are fixed literals so Blazor's diffing can match frames across
            // renders.
            __builder.OpenComponent<LocationReports>(0);
            __builder.AddAttribute(1, "ModuleCode", "INV");
            // Passed on every render, so a new route value reaches LocationReports without a new
            // page instance.
            __builder.AddAttribute(2, "LocationId", LocationId);
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\t");
            __builder.OpenComponent<ScreenExplantionComp>(4);
            __builder.AddAttribute(5, "Screenid", 29);
            __builder.AddAttribute(6, "Customid", (int?)288);
            __builder.AddAttribute(7, "CallerId", 2);
            __builder.CloseComponent();
        }

    }
}
