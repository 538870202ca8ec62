/*
 * Routed inventory page that renders only the shared Representitives component with CallerId 4.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Layout(typeof(InventoryLayout))]
    [Route("/PurchaseRepresentitves")]
    public class PurchaseRepresentitves : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Representitives>(0);
            // The sale page passes 5 here, and this literal is all that separates the two routes'
            // content.
            builder.AddAttribute(1, "CallerId", 4);
            builder.CloseComponent();
        }
    }
}
