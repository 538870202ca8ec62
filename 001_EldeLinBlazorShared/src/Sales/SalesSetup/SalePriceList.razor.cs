/*
 * Sales route for price lists, hosting the shared PriceList component with module code "SAL", then
 * a ScreenExplantionComp. PriceList sits in the same namespace as PriceGroup.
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
    [Route("/SAL/PriceLists")]
    public class SalePriceList : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup.PriceList>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            // Screenid 26 is the same one the price group page passes; only Customid separates the
            // two.
            __builder.AddAttribute(4, "Screenid", 26);
            __builder.AddAttribute(5, "Customid", (Int32?)198);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
