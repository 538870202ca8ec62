/*
 * Routes /AssetsOpeningBalance/New and /AssetsOpeningBalance/{id} to the same fixed placeholder
 * text, whatever POId holds.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.FixedAssets;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsOpeningBalance/{POId:int}")]
    [Route("/AssetsOpeningBalance/New")]
    public class AssetsOpeningBalanceDetails : ComponentBase
    {
        [Parameter] public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<span>Comming soon</span>");
        }
    }
}
