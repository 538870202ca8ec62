/*
 * Answers only /AssetsTransfers/New with a fixed placeholder message under the fixed-assets
 * layout; there is no id route or parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.FixedAssets;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsTransfers/New")]
    public class AssetsInternalTransfersDetails : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<span>Comming soon</span>");
        }
    }
}
