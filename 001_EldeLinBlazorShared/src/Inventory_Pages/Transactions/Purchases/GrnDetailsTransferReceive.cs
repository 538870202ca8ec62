/*
 * Routes /TransfersReceive/{POId} and /TransfersReceive/New to the shared GrnDetails_Transfer
 * editor for document type 15 and screen code IIT, and forwards the optional
 * RetrieveReferenceNumber query value. It then adds a ScreenExplantionComp for screen 35, choosing
 * the entry by whether POId is 0.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.Json;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.InvStockHeaders;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/TransfersReceive/{POId:int}")]
[Route("/TransfersReceive/New")]
public class GrnDetailsTransferReceive : ComponentBase
{
    [Parameter] public int POId { get; set; }
    /// <summary>
    /// Filled from the query-string key RetrieveReferenceNumber; when the URL has no such key the
    /// value is null and is passed on as null.
    /// </summary>
    [SupplyParameterFromQuery]
    [Parameter] public string RetrieveReferenceNumber { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GrnDetails_Transfer>(0);
        builder.AddAttribute(1, "DocumentTypeId", (byte)15);
        builder.AddAttribute(2, "POId", POId);
        builder.AddAttribute(3, "BaseRoute", "TransfersReceive");
        builder.AddAttribute(4, "ScreenCode", "IIT");
        builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
        builder.CloseComponent();

        // The New route binds no POId, so it stays 0 and entry 237 is shown; an existing id, such
        // as /TransfersReceive/12, falls through to entry 305.
        if (POId == 0)
        {
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 35);
            builder.AddAttribute(8, "Customid", (int?)237);
            builder.AddAttribute(9, "CallerId", 2);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<ScreenExplantionComp>(10);
        builder.AddAttribute(11, "Screenid", 35);
        builder.AddAttribute(12, "Customid", (int?)305);
        builder.AddAttribute(13, "CallerId", 2);
        builder.CloseComponent();
    }
}
