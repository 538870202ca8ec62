/*
 * Asset adjustments list page under the fixed-assets layout. It renders AssetStockHeaderV2 with
 * the adjustments document type and its own base route, then a screen explanation panel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory
{
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsAdjustments")]
    public class AssetsAdjustments : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // No CallerId is passed, so AssetStockHeaderV2 keeps its default of 1 and the list URL
            // ends in callerId=1.
            builder.OpenComponent<AssetStockHeaderV2>(0);
            builder.AddAttribute(1, "DocumentTypeId", DocumentTypes.Adjustments);
            builder.AddAttribute(2, "ScreenCode", "YRIWG");
            builder.AddAttribute(3, "BaseRoute", "AssetsAdjustments");
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(4);
            builder.AddAttribute(5, "Screenid", 36);
            builder.AddAttribute(6, "Customid", (int?)282);
            // Cast through byte to int so the attribute carries an int, the same type the
            // inventory pages pass as a literal.
            builder.AddAttribute(7, "CallerId", (int)(byte)CallerIds.Zeus);
            builder.CloseComponent();
        }
    }
}
