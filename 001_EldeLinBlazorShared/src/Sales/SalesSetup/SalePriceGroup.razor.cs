/*
 * Hosts the shared PriceGroup component under module code "SAL" inside the Sales layout, followed
 * by a ScreenExplantionComp.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/PriceGroup")]
    public class SalePriceGroup : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The namespace and the type share the name PriceGroup, so the full path is needed to
            // name the type.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup.PriceGroup>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 26);
            __builder.AddAttribute(5, "Customid", (Int32?)61);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
