/*
 * Renders the page at /PO/{id}, with an optional status segment, as one PDF viewer fed with base64
 * data.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Layout(typeof(InventoryLayout))]
    [Route("/PO/{POId:int}")]
    [Route("/PO/{POId:int}/{Status}")]
    public class PO : POBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers stay fixed literals so Blazor's diff can match these frames across
            // renders.
            builder.OpenComponent<ViewPdfBase64>(0);
            builder.AddAttribute(1, "Base64", PDF.Data);
            builder.CloseComponent();
        }
    }
}
