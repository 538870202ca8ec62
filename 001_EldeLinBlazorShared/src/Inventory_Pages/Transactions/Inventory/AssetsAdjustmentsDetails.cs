/*
 * Routes both /AssetsAdjustments/New and /AssetsAdjustments/{id} to the fixed-assets layout, where
 * the same placeholder text renders whatever POId holds.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.FixedAssets;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsAdjustments/{POId:int}")]
    [Route("/AssetsAdjustments/New")]
    public class AssetsAdjustmentsDetails : ComponentBase
    {
        [Parameter] public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<span>Comming Soon</span>");
        }
    }
}
