/*
 * Sales route for barcode setup, hosting the shared BarcodeSetup component with module code "SAL"
 * and then a ScreenExplantionComp.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;


using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/BarcodeSetups")]
    public class SaleBarcodeSetup : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The namespace and the type share the name BarcodeSetup, so the full path is needed
            // to name the type.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup.BarcodeSetup>(0);
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            // Caller id 7 as on every Sales page here; only this page passes Screenid 206.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 206);
            __builder.AddAttribute(5, "Customid", (Int32?)208);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
