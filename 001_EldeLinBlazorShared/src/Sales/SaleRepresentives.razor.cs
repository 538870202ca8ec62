/*
 * Wraps the shared representatives component with caller id 5 inside the sales layout and adds a
 * screen explanation panel under it.
 */
using EldeLin.Blazor.Shared.Inventory_Pages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Sales
{
    [Authorize]
    [Route("/SAL/SaleRepresentitves")]
    [Microsoft.AspNetCore.Components.Layout(typeof(SalesLayout))]
    public class SaleRepresentitves : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only CallerId is passed, so any sales-specific behavior depends on how the shared
            // component treats that value.
            builder.OpenComponent<Representitives>(0);
            builder.AddAttribute(1, "CallerId", 5);
            builder.CloseComponent();
            // Whitespace from the markup between the two components; it has no effect on behavior.
            builder.AddMarkupContent(2, "\n\t");
            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", 20);
            builder.AddAttribute(5, "CallerId", 7);
            builder.AddAttribute(6, "Customid", 255);
            builder.CloseComponent();
        }
    }
}
