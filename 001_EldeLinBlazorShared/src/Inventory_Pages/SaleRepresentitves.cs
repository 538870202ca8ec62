/*
 * Routed inventory page that renders only the shared Representitives component with CallerId 5,
 * unlike the purchase page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Layout(typeof(InventoryLayout))]
    [Route("/SaleRepresentitves")]
    public class SaleRepresentitves : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Representitives>(0);
            // No other attribute is passed, so the child's remaining parameters keep their own
            // defaults.
            builder.AddAttribute(1, "CallerId", 5);
            builder.CloseComponent();
        }
    }
}
