/*
 * Sales route for product tags, hosting the shared Tags component with module code "SAL" and a
 * ScreenExplantionComp below it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/ProductTags")]
    public class SaleProductTag : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Tags lives in the Masters namespace next to ProductAttributesV2, which the product
            // attribute page hosts.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Masters.Tags>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            // Screenid 304 with Customid 205 and the Sales caller id 7.
            __builder.AddAttribute(4, "Screenid", 304);
            __builder.AddAttribute(5, "Customid", (Int32?)205);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
