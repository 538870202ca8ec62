/*
 * Opens the AssetsPOBatch editor for asset purchase orders, passing the order id with a fixed base
 * route, document type and screen code. It always follows the editor with one ScreenExplantionComp
 * that has fixed ids.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]
[Route("/PurchasesPOAssets/{POId:int}")]
[Route("/PurchasesPOAssets/New")]
public class PurchaseAssetsPODetails : ComponentBase
{
    /// <summary>
    /// Set from the numeric route segment. On "/PurchasesPOAssets/New" it is not bound and stays 0.
    /// </summary>
    [Parameter]
    public int POId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AssetsPOBatch>(0);
        builder.AddAttribute(1, "POId", POId);
        // This is the base of this page's own routes without the leading slash.
        builder.AddAttribute(2, "BaseRoute", "PurchasesPOAssets");
        builder.AddAttribute(3, "DocumentTypeId", (byte)2);
        builder.AddAttribute(4, "ScreenCode", "KZODT");
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n");
        builder.OpenComponent<ScreenExplantionComp>(6);
        builder.AddAttribute(7, "Screenid", 136);
        builder.AddAttribute(8, "Customid", (int?)268);
        builder.AddAttribute(9, "CallerId", 3);
        builder.CloseComponent();
    }
}
