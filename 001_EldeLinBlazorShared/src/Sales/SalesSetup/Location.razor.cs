/*
 * Sales route for locations: it hosts the shared Locations component with module code "SAL" and
 * adds a ScreenExplantionComp beneath it. [Authorize] and SalesLayout wrap it like every other
 * Sales page.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/Locations")]
    public class SaleLocation : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.Locations>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            // Screenid 29 is shared with the location report page at /SAL/Locations/{id}; only the
            // Customid differs.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 29);
            __builder.AddAttribute(5, "Customid", (Int32?)211);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
