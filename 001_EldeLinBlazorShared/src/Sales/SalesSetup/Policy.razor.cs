/*
 * Sales route for policies: it shows the shared Policies setup component under module code "SAL",
 * then a ScreenExplantionComp.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;


namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    /// <summary>
    /// [Authorize] limits the page to authorized users, and SalesLayout adds its module redirect on
    /// top.
    /// </summary>
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/Policies")]
    public class SalePolices : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {

            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.Policies>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 30);
            __builder.AddAttribute(5, "Customid", (Int32?)207);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
