/*
 * Asset transfers list page, behind authorization and under the fixed-assets layout. It renders
 * AssetStockHeaderV2 with the transfer asset document type, then a screen explanation panel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Authorize]
    [Layout(typeof(EldeLin.Blazor.Shared.FixedAssets.FixedAssetsLayout))]
    [Route("/AssetsTransfers")]
    public class AssetsTransfers : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetStockHeaderV2>(0);
            builder.AddAttribute(1, "DocumentTypeId", DocumentTypes.TransfersAssets);
            builder.AddAttribute(2, "ScreenCode", "GOGBY");
            // AssetsInternalTransfersDetails answers only /AssetsTransfers/New under this prefix,
            // so an address built from it with a numeric id has no matching route.
            builder.AddAttribute(3, "BaseRoute", "AssetsTransfers");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(4);
            builder.AddAttribute(5, "Screenid", 146);
            builder.AddAttribute(6, "Customid", (int?)284);
            // Cast through byte to int so the attribute is an int, like the literal CallerId the
            // inventory detail page passes.
            builder.AddAttribute(7, "CallerId", (int)(byte)CallerIds.Zeus);
            builder.CloseComponent();
        }
    }
}
