/*
 * Declares the routable list page for asset delivery notes in the fixed-assets layout. It renders
 * AssetStockHeaderV2 with a fixed DocumentTypeId, ScreenCode and a BaseRoute equal to its own
 * route, then a ScreenExplantionComp keyed by screen and custom IDs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavigationManager = Microsoft.AspNetCore.Components.NavigationManager;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{

    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsDeliveryNote")]
    public class AssetsDeliveryNotes : ComponentBase
    {
        [Inject]
        NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetStockHeaderV2>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)27);
            builder.AddAttribute(2, "ScreenCode", "VUAFV");
            builder.AddAttribute(3, "BaseRoute", "AssetsDeliveryNote");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 141);
            // CallerId 6 is the same value the asset purchase order pages pass to this help
            // component.
            builder.AddAttribute(7, "Customid", (int?)276);
            builder.AddAttribute(8, "CallerId", 6);
            builder.CloseComponent();
        }
    }


}
