/*
 * Sales route for one location's reports: the route id goes to the shared LocationReports
 * component together with module code "SAL", followed by a ScreenExplantionComp.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    /// <summary>
    /// Fully qualified because this file has no using for the Authorization namespace.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/Locations/{LocationId:int}")]
    public class SALElocationReport : ComponentBase
    {
        [Parameter] public int LocationId { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.LocationReports>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.AddAttribute(2, "LocationId", LocationId);
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n\t");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(4);
            __builder.AddAttribute(5, "Screenid", 29);
            __builder.AddAttribute(6, "Customid", (Int32?)288);
            __builder.AddAttribute(7, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
