/*
 * Asset opening-balance list page under the fixed-assets layout. It renders AssetStockHeaderV2
 * with the opening-balance asset document type and its own base route, then the explanation panel
 * for its screen.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Layout(typeof(EldeLin.Blazor.Shared.FixedAssets.FixedAssetsLayout))]
    [Route("/AssetsOpeningBalance")]
    public class AssetsOpeningBalance : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetStockHeaderV2>(0);
            builder.AddAttribute(1, "DocumentTypeId", DocumentTypes.OpeningBalanceAssets);
            builder.AddAttribute(2, "ScreenCode", "UQKRZ");
            // Same prefix that AssetsOpeningBalanceDetails is routed under, for both its New and
            // numeric-id paths.
            builder.AddAttribute(3, "BaseRoute", "AssetsOpeningBalance");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(4);
            builder.AddAttribute(5, "Screenid", 144);
            builder.AddAttribute(6, "Customid", (int?)280);
            // The enum is cast to byte and then to int so the value is boxed as an int, matching
            // what the inventory pages pass for this attribute.
            builder.AddAttribute(7, "CallerId", (int)(byte)CallerIds.Zeus);
            builder.CloseComponent();
        }
    }
}
