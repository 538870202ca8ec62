/*
 * Sales route for product attributes, showing the shared ProductAttributesV2 component under
 * module code "SAL" and then a ScreenExplantionComp.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;


using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Sales.SalesSetup
{
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/ProductAttributes")]
    public class SaleProductAtrribute : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The partial name resolves by walking out to the enclosing EldeLin.Blazor.Shared
            // namespace.
            __builder.OpenComponent<Inventory_Pages.Masters.ProductAttributesV2>(0);
            // ModuleCode is the literal "SAL", the same code SalesLayout looks for in the user's
            // modules.
            __builder.AddAttribute(1, "ModuleCode", "SAL");
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            // Screenid 28 with Customid 203, and caller 7 like the other Sales pages.
            __builder.AddAttribute(4, "Screenid", 28);
            __builder.AddAttribute(5, "Customid", (Int32?)203);
            __builder.AddAttribute(6, "CallerId", 7);
            __builder.CloseComponent();
        }
    }
}
